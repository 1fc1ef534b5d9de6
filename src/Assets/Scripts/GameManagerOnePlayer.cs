/*
 * Runs a single-player tic-tac-toe match against a computer opponent over a set number of boards,
 * with themed character animations, voice clips and score rewards. Cell clicks and computer moves
 * both enter through Buttons, which maps a cell index to row and column; ClickOnButton then
 * records the mark, CheckWinners tests the eight lines, and, if the board is still open, the turn
 * passes through SwitchCharacter and WhoIsRole. The ComputerRole coroutine picks the computer's
 * cell by difficulty and move count and feeds it back through Buttons. A finished board goes
 * through DrawSlitWin or straight to NextRound and PopUpMessage, and after the last board Rounds
 * compares board wins, updates PlayerPrefs-backed score, coins and hearts through ScoreManager,
 * and shows the result panels. The animation coroutines find child objects by name under a
 * GameObject called "Theme", the name ApplyTheme gives to the prefab it loads, so that object must
 * exist before they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerOnePlayer : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so other scripts can reach this manager without a scene lookup; if two
    /// instances exist, the one whose Awake runs last is the one kept here.
    /// </summary>
    public static GameManagerOnePlayer instance;

    #region variables

    [SerializeField] Button buttonPause;
    [SerializeField] Button buttonPlayAgain;
    [SerializeField] Button buttonSound;
    [SerializeField] Button buttonMainMenu;
    [SerializeField] Button buttonPlay;

    /// <summary>
    /// Each of these sprite arrays is indexed by indexAnim in ApplyTheme (0 for "S7s", 1 for
    /// "S7sman"), so each needs at least two entries.
    /// </summary>
    [SerializeField] Sprite[] spritesPaues = new Sprite[2];
    [SerializeField] Sprite[] spritesPlayAgain = new Sprite[2];
    [SerializeField] Sprite[] spritesSound = new Sprite[2];
    [SerializeField] Sprite[] spritesMainMenu = new Sprite[2];
    [SerializeField] Sprite[] spritesPlay = new Sprite[2];

    /// <summary>
    /// Mark that the next call to ClickOnButton places, "X" or "O". SwitchCharacter toggles it
    /// after each move, and SwitchToPlayer or SwitchToComputer reset it to playerChar or
    /// computerChar at the start of a board.
    /// </summary>
    string character;
    string playerChar;
    string computerChar;
    /// <summary>
    /// Holds "player", "computer", "Draw" or empty. SwitchPlayers reads it to decide who opens the
    /// next board, and clears it only after a draw.
    /// </summary>
    string whoIsWon;
    /// <summary>
    /// "Easy", "Medium" or "Hard" selects the computer's strategy in ComputerRole and the bonus
    /// text in ShowScoreEveryRound; any other value makes ComputerRole make no move at all.
    /// </summary>
    string gamePlayMode;

    string themeName;

    /// <summary>
    /// True after the player wins a board and false after the computer wins one; draws leave it
    /// unchanged. ShowScoreEveryRound clears it once its tally ends.
    /// </summary>
    bool playerWonEveryRound;
    
    /// <summary>
    /// Marks placed on the current board, 0 to 9. ComputerRole uses its parity to tell whether the
    /// computer is due to move, and CheckWinners treats 9 with no complete line as a draw.
    /// </summary>
    int counter;
    /// <summary>
    /// Board wins for each side across the whole match; Rounds compares the two once the last board
    /// ends, and a tie resets both to 0.
    /// </summary>
    int playerScoreInRound;
    int computerScoreInRound;
    /// <summary>
    /// round is the number of boards in the match, set from outside through RoundPro; counterRound
    /// is the 1-based board being played and starts at 1 in Start.
    /// </summary>
    int round;
    int counterRound;

    /// <summary>
    /// Board marks by [row, col], read by the computer's line checks. texts holds the same marks by
    /// flat index row * 3 + col for CheckWinners, so both are written together in ClickOnButton.
    /// </summary>
    string[,] checkValues = new string[3, 3];
    /// <summary>
    /// True where a cell is taken, by flat index 0 to 8; every move chooser uses it to find free
    /// cells.
    /// </summary>
    bool[] checkButtons = new bool[9];
    /// <summary>
    /// Written by Buttons before being passed on; ClickOnButton's parameters of the same names hide
    /// these fields inside that method.
    /// </summary>
    int indexOfPosition;
    int row;
    int col;

    /// <summary>
    /// The nine board cells in row-major order; texts and sprites must use the same order, because
    /// one flat index addresses all three.
    /// </summary>
    [SerializeField] Button[] buttons;

    [SerializeField] Text textScoreOfCoins;
    [SerializeField] Text textScoreOfHearts;

    [SerializeField] SpriteRenderer spriteX;
    [SerializeField] SpriteRenderer spriteO;
    [SerializeField] SpriteRenderer spriteEmpty;
    /// <summary>
    /// Per-cell renderers; spriteX, spriteO and spriteEmpty only supply the sprite assets that are
    /// copied onto these.
    /// </summary>
    [SerializeField] SpriteRenderer[] sprites;
    /// <summary>
    /// Theme index chosen by ApplyTheme, 0 or 1, exposed read-only through IndexAnim.
    /// </summary>
    int indexAnim;

    /// <summary>
    /// Cell labels holding "X", "O" or empty; CheckWinners reads the board from these rather than
    /// from checkValues.
    /// </summary>
    [SerializeField] Text[] texts;

    [SerializeField] GameObject panelRoundScore;
    [SerializeField] GameObject panelCalculateScoreRound;
    [SerializeField] Text textPlayerScoreRound;
    [SerializeField] Text textCalculateScoreRound;
    int langNumber;
    [SerializeField] Text textRoundCount;
    [SerializeField] Text textRoundComputer;
    [SerializeField] Text textRoundPlayer;
    [SerializeField] Button buttonNextRound;
    [SerializeField] Button buttonPLayAgainRound;
    /// <summary>
    /// Remembers the 14 most recent idle clip indexes so PlayIdleAnimation does not repeat one; -1
    /// marks an empty slot because 0 is a valid clip index, and all slots are cleared once the last
    /// one is filled.
    /// </summary>
    int[] randomUsedAnim = new int[14];
    /// <summary>
    /// Counts round pop-ups since PlayAgain last reset it; PopUpMessage and ShowScoreEveryRound
    /// compare it with round to decide whether the next-round button shows.
    /// </summary>
    int poUpMessageCounter;

    [SerializeField] GameObject slitWinVertical;
    [SerializeField] GameObject slitWinHorizantol;
    [SerializeField] GameObject slitWinDiagonal_1;
    [SerializeField] GameObject slitWinDiagonal_2;
    [SerializeField] GameObject panelShsWin;
    [SerializeField] GameObject panelShsLose;
    [SerializeField] Text textTitleScore;
    [SerializeField] Text textTotalScore;
    [SerializeField] Image imageTotalCoins;
    [SerializeField] Text textTitleCoins;
    [SerializeField] Text textTotalCoins;

    /// <summary>
    /// whoIsRole is true when the player opened the current board and false when the computer did;
    /// ComputerRole combines it with computerRole to choose between the even-count and odd-count
    /// move tables.
    /// </summary>
    bool whoIsRole;
    /// <summary>
    /// Whose turn it is; WhoIsRole flips both flags together, so normally exactly one of them is
    /// true.
    /// </summary>
    bool playerRole;
    bool computerRole;

    /// <summary>
    /// Set once a board is won or drawn; it stops ClickOnButton from handing over the turn and
    /// makes it lock every cell until PlayAgain clears it.
    /// </summary>
    bool endOfGame;

    /// <summary>
    /// Retry flags for the clip-picking loops in PlayIdleAnimation: used means the pick is already
    /// in the history, no-confirm means the pick is not allowed for the current theme and language.
    /// </summary>
    bool randomIndexUsed;
    bool randomIndexNoConfirm;

    int adsCount;
    /// <summary>
    /// Animator integer chosen in PlayAmimationAfterWait from the clip index it is given.
    /// </summary>
    int indexPAW;

    /// <summary>
    /// Keeps PlayBirdAnimationWait restarting itself; PlayBirdAnimationLook and PlayAgain clear it
    /// so the loop ends after its current cycle.
    /// </summary>
    bool birdWait;

    /// <summary>
    /// Plain accessors for other scripts; none checks its value. CharacterPro, for example, must be
    /// "X" or "O" for SwitchCharacter to toggle it.
    /// </summary>
    public string CharacterPro
    {
        get { return character; }
        set { character = value; }
    }

    public string PlayerCharPro
    {
        get { return playerChar; }
        set { playerChar = value; }
    }

    public string ComputerCharPro
    {
        get { return computerChar; }
        set { computerChar = value; }
    }

    public string WhoIsWonPro
    {
        get { return whoIsWon; }
        set { whoIsWon = value; }
    }

    public string GamePlayModePro
    {
        get { return gamePlayMode; }
        set { gamePlayMode = value; }
    }

    public int RoundPro
    {
        get { return round; }
        set { round = value; }
    }

    public int IndexAnim
    {
        get { return indexAnim; }
    }

    public bool WhoIsRolePro
    {
        get { return whoIsRole; }
        set { whoIsRole = value; }
    }

    public bool PlayerRolePro
    {
        get { return playerRole; }
        set { playerRole = value; }
    }

    public bool ComputerRolePro
    {
        get { return computerRole; }
        set { computerRole = value; }
    }

    public Button[] ButtonsPro
    {
        get { return buttons; }
        set { buttons = value; }
    }

    #endregion

    #region Methods
    // Use this for initialization

    private void Awake()
    {
        // Assigned in Awake so that any Start method, including other scripts', already finds the
        // instance set.
        instance = this;
    }

    void Start()
    {

        // If the key is missing, GetString returns an empty string, which matches neither theme
        // name, so every theme-specific branch below is skipped.
        themeName = PlayerPrefs.GetString("Theme");
        // Cached once from the main-menu language manager: 0 selects English text and audio, any
        // other value Arabic. Some methods read LanguagesManagerOnePlayer instead, so the two
        // sources must agree.
        langNumber = LanguagesManagerMainMenu.instance.LanguageNumberPro;
        // GetInt returns 0 for a missing key, so a first launch shows 0 coins and 0 hearts.
        textScoreOfCoins.text = PlayerPrefs.GetInt("Coins").ToString();
        textScoreOfHearts.text = PlayerPrefs.GetInt("Hearts").ToString();

        // Marks and mode start empty; they must be set through the public properties before the
        // first board, or no move logic matches.
        character = string.Empty;
        playerChar = string.Empty;
        computerChar = string.Empty;
        counter = 0;
        playerScoreInRound = 0;
        computerScoreInRound = 0;
        gamePlayMode = string.Empty;

        counterRound = 1;

        // Starts a self-repeating timer: InvokeMethodAddHearts schedules itself again, so a heart
        // is added every 600 seconds while this component keeps receiving invokes.
        Invoke("InvokeMethodAddHearts", 600);

        // -1 marks an empty history slot, since clip index 0 is a real value.
        for (int i = 0; i < randomUsedAnim.Length; i++)
        {
            randomUsedAnim[i] = -1;
        }
    }

    /// <summary>
    /// Adds one heart, then schedules the next call 600 seconds later, forming the repeating timer
    /// started in Start.
    /// </summary>
    void InvokeMethodAddHearts()
    {
        ScoreManager.instance.AddHearts();

        Invoke("InvokeMethodAddHearts", 600);
    }

    /// <summary>
    /// Entry point for both player clicks and computer moves. Maps a flat cell index 0 to 8 to row
    /// and column in row-major order, e.g. 5 gives row 1, col 2, then places the mark. An index
    /// outside 0 to 8 does nothing.
    /// </summary>
    public void Buttons(int index)
    {
        switch (index)
        {
            case 0:
                indexOfPosition = 0;
                row = 0;
                col = 0;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 1:
                indexOfPosition = 1;
                row = 0;
                col = 1;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 2:
                indexOfPosition = 2;
                row = 0;
                col = 2;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 3:
                indexOfPosition = 3;
                row = 1;
                col = 0;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 4:
                indexOfPosition = 4;
                row = 1;
                col = 1;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 5:
                indexOfPosition = 5;
                row = 1;
                col = 2;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 6:
                indexOfPosition = 6;
                row = 2;
                col = 0;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 7:
                indexOfPosition = 7;
                row = 2;
                col = 1;
                ClickOnButton(row, col, indexOfPosition);
                break;
            case 8:
                indexOfPosition = 8;
                row = 2;
                col = 2;
                ClickOnButton(row, col, indexOfPosition);
                break;
        }
    }

    /// <summary>
    /// Records one move and advances the game. Board state is written before CheckWinners because
    /// it reads texts, and counter is incremented first so the ninth mark can reach the draw test.
    /// </summary>
    void ClickOnButton(int row, int col, int indexOfPosition)
    {
        checkButtons[indexOfPosition] = true;
        checkValues[row, col] = character;

        texts[indexOfPosition].text = checkValues[row, col];

        // Plays the mark sound for every move, whichever side made it.
        AudioManagerOnePlayer.instance.XOCharDrowAudio();

        // Any mark other than "X" gets the O sprite.
        if (character == "X")
        {
            sprites[indexOfPosition].sprite = spriteX.sprite;
        }
        else
        {
            sprites[indexOfPosition].sprite = spriteO.sprite;
        }

        // The turn has not switched yet, so computerRole here means the computer made this move
        // and the arm animation is played for its cell.
        if (computerRole)
        {
            StartCoroutine(PlayArmAnimation(indexOfPosition));
        }
        // Locks the filled cell so it cannot be chosen again.
        buttons[indexOfPosition].interactable = false;
        counter++;
        CheckWinners();
        // Switch players
        if (!endOfGame)
        {
            // The mark is switched before WhoIsRole because WhoIsRole may start ComputerRole,
            // whose moves must already use the computer's mark.
            SwitchCharacter();
            WhoIsRole();
        }
        else
        {
            // Once a board is decided, every cell is locked until PlayAgain re-enables them.
            for (int i = 0; i < buttons.Length; i++)
                buttons[i].GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// Toggles between "X" and "O"; any other value is left unchanged.
    /// </summary>
    void SwitchCharacter()
    {
        if (character == "X")
            character = "O";
        else if (character == "O")
            character = "X";
    }

    /// <summary>
    /// Hands the turn to the other side. On the computer's turn it plays the bird look animation
    /// and starts ComputerRole. On the player's turn it locks all cells and plays an idle clip,
    /// which unlocks the free cells only when it ends, so the player cannot click during that clip.
    /// </summary>
    void WhoIsRole()
    {
        playerRole = !playerRole;
        computerRole = !computerRole;

        if (computerRole)
        {
            StartCoroutine(PlayBirdAnimationLook());

            StartCoroutine(ComputerRole());
        }
        else
        {
            for (int i = 0; i < 9; i++)
                buttons[i].interactable = false;

            StartCoroutine(PlayIdleAnimation());
        }
    }

    /// <summary>
    /// Check if X or O Win
    /// </summary>
    void CheckWinners()
    {
        // Only the mark just placed can complete a line, so only character is tested. Lines are
        // checked as rows, then columns, then the two diagonals, and the number passed to
        // DrawSlitWin (1 to 8) names the line. If one move completes two lines, only the first
        // found is drawn and the board is scored once.
        if (texts[0].text == character && texts[1].text == character && texts[2].text == character)
        {
            StartCoroutine(DrawSlitWin(1));

            // The line is drawn for any mark, but a score changes only when the mark belongs to
            // playerChar or computerChar.
            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[3].text == character && texts[4].text == character && texts[5].text == character)
        {
            StartCoroutine(DrawSlitWin(2));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[6].text == character && texts[7].text == character && texts[8].text == character)
        {
            StartCoroutine(DrawSlitWin(3));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[0].text == character && texts[3].text == character && texts[6].text == character)
        {
            StartCoroutine(DrawSlitWin(4));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[1].text == character && texts[4].text == character && texts[7].text == character)
        {
            StartCoroutine(DrawSlitWin(5));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[2].text == character && texts[5].text == character && texts[8].text == character)
        {
            StartCoroutine(DrawSlitWin(6));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[0].text == character && texts[4].text == character && texts[8].text == character)
        {
            StartCoroutine(DrawSlitWin(7));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (texts[2].text == character && texts[4].text == character && texts[6].text == character)
        {
            StartCoroutine(DrawSlitWin(8));

            if (playerChar == character)
            {
                PlayerWon();
            }
            else if (computerChar == character)
            {
                ComputerWon();
            }
        }
        else if (counter == 9)
        {
            // A draw is tested only after all eight lines fail, so a ninth mark that completes a
            // line counts as a win. The draw goes straight to NextRound, skipping DrawSlitWin's
            // one-second delay.
            whoIsWon = "Draw";
            endOfGame = true;
            StartCoroutine(NextRound());
        }
    }

    /// <summary>
    /// Counts a board win for the player and ends the board; the flag set here makes PopUpMessage
    /// start the score tally.
    /// </summary>
    void PlayerWon()
    {
        whoIsWon = "player";
        playerScoreInRound++;
        endOfGame = true;

        playerWonEveryRound = true;
    }

    /// <summary>
    /// Counts a board win for the computer and ends the board; clearing the flag means PopUpMessage
    /// shows the next-round button instead of a tally.
    /// </summary>
    void ComputerWon()
    {
        whoIsWon = "computer";
        computerScoreInRound++;
        endOfGame = true;

        playerWonEveryRound = false;
    }

    /// <summary>
    /// Clears the board for the next board of the match without touching the round scores or
    /// counterRound. SwitchPlayers runs last because it may start ComputerRole, which needs the
    /// cleared board and counter 0.
    /// </summary>
    public void PlayAgain()
    {
        poUpMessageCounter = 0;
        counter = 0;
        endOfGame = false;

        slitWinVertical.SetActive(false);
        slitWinHorizantol.SetActive(false);
        slitWinDiagonal_1.SetActive(false);
        slitWinDiagonal_2.SetActive(false);

        birdWait = false;

        for (int i = 0; i < 9; i++)
        {
            checkButtons[i] = false;
            texts[i].text = string.Empty;
            buttons[i].interactable = true;

            sprites[i].sprite = spriteEmpty.sprite;
        }

        randomIndexNoConfirm = false;
        randomIndexUsed = false;

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                checkValues[i, j] = string.Empty;
            }
        }
        SwitchPlayers();
    }

    /// <summary>
    /// Chooses who opens the next board: the previous winner, or after a draw the side that did not
    /// place the ninth mark (a draw leaves the turn unswitched, so playerRole false means the
    /// computer moved last and the player opens). With no result yet, whoIsRole decides.
    /// </summary>
    void SwitchPlayers()
    {
        if (whoIsWon == "player")
        {
            SwitchToPlayer();
        }
        else if (whoIsWon == "computer")
        {
            SwitchToComputer();
        }
        else if (whoIsWon == "Draw")
        {
            if (playerRole == false)
            {
                SwitchToPlayer();
            }
            else if (computerRole == false)
            {
                SwitchToComputer();
            }
            // Only a draw clears the result, so after a win the same winner also opens any later
            // PlayAgain until another board ends.
            whoIsWon = string.Empty;
        }
        else if (whoIsRole)
        {
            SwitchToPlayer();
        }
        else
        {
            SwitchToComputer();
        }
    }

    /// <summary>
    /// Gives the player the first move: whoIsRole is set true just before the test, so the player
    /// branch is the one taken, which sets the player's mark and starts the five-second inactivity
    /// timer.
    /// </summary>
    void SwitchToPlayer()
    {
        playerRole = true;
        computerRole = false;

        whoIsRole = true;
        if (whoIsRole)
        {
            character = playerChar;
            Debug.Log("Call WaitForPlayerPlay function from SwitchToPlayer");
            StartCoroutine(WaitForPlayerPlay());
        }
        else
        {
            character = computerChar;
        }
    }

    /// <summary>
    /// Gives the computer the first move: whoIsRole is set false just before the test, so the
    /// computer branch is the one taken, which sets the computer's mark and starts ComputerRole.
    /// </summary>
    void SwitchToComputer()
    {
        playerRole = false;
        computerRole = true;

        whoIsRole = false;
        if (whoIsRole)
        {
            character = playerChar;
        }
        else
        {
            character = computerChar;
            StartCoroutine(ComputerRole());
        }
    }

    /// <summary>
    /// function for computer role
    /// its call in SwitchToComputer function
    /// </summary>
    public IEnumerator ComputerRole()
    {
        // Locks the board, waits one second, then picks the computer's cell. computerRole with
        // whoIsRole false means the computer opened, so it moves at counts 0, 2, 4, 6 and 8;
        // otherwise at 1, 3, 5 and 7. Cells are unlocked again only by the idle coroutine that
        // runs after the move. Example: Medium, player opened, counter 3 calls
        // ComputerCheckIfPlayerWillWinning.
        for (int i = 0; i < 9; i++)
        {
            buttons[i].interactable = false;
        }

        yield return new WaitForSeconds(1);

        switch (gamePlayMode)
        {
            // Easy: every computer move is a random free cell.
            case "Easy":
                if (computerRole && !whoIsRole)
                {
                    switch (counter)
                    {
                        case 0:
                            DrawCharRandom();
                            break;
                        case 2:
                            DrawCharRandom();
                            break;
                        case 4:
                            DrawCharRandom();
                            break;
                        case 6:
                            DrawCharRandom();
                            break;
                        case 8:
                            DrawCharRandom();
                            break;
                    }
                }
                else
                {
                    switch (counter)
                    {
                        case 1:
                            DrawCharRandom();
                            break;
                        case 3:
                            DrawCharRandom();
                            break;
                        case 5:
                            DrawCharRandom();
                            break;
                        case 7:
                            DrawCharRandom();
                            break;
                    }
                }
                break;
            // Medium: the first computer move is random (both the first two when the computer
            // opens), after which it blocks any line where the player has two marks, falling back
            // to random.
            case "Medium":
                if (computerRole && !whoIsRole)
                {
                    switch (counter)
                    {
                        case 0:
                            DrawCharRandom();
                            break;
                        case 2:
                            DrawCharRandom();
                            break;
                        case 4:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                        case 6:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                        case 8:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                    }
                }
                else
                {
                    switch (counter)
                    {
                        case 1:
                            DrawCharRandom();
                            break;
                        case 3:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                        case 5:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                        case 7:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                    }
                }
                break;
            // Hard: the computer's own lines come first through
            // ComputerCheckIfComputerWillWinning, which falls back to blocking and then to random,
            // and the centre cell 4 is taken early whenever it is free.
            case "Hard":
                if (computerRole && !whoIsRole)
                {
                    switch (counter)
                    {
                        case 0:
                            DrawCharRandom();
                            break;
                        case 2:
                            if (checkButtons[4] == false)
                            {
                                Buttons(4);
                            }
                            else
                            {
                                DrawCharRandom();
                            }
                            break;
                        case 4:
                            ComputerCheckIfComputerWillWinning();
                            break;
                        case 6:
                            ComputerCheckIfComputerWillWinning();
                            break;
                        case 8:
                            ComputerCheckIfComputerWillWinning();
                            break;
                    }
                }
                else
                {
                    switch (counter)
                    {
                        case 1:
                            // When the player opened, the first reply takes the centre if the
                            // player left it free.
                            if (checkButtons[4] == false)
                            {
                                Buttons(4);
                            }
                            else
                            {
                                // Draws 0 to 8 until it gets an even value other than 4, i.e. a
                                // corner 0, 2, 6 or 8. At counter 1 the only taken cell is the
                                // centre, so any corner is free.
                                int num;
                                do
                                {
                                    num = UnityEngine.Random.Range(0, 9);
                                    if (num % 2 == 0 && num != 4)
                                    {
                                        switch (num)
                                        {
                                            case 0:
                                                Buttons(0);
                                                break;
                                            case 2:
                                                Buttons(2);
                                                break;
                                            case 6:
                                                Buttons(6);
                                                break;
                                            case 8:
                                                Buttons(8);
                                                break;
                                        }

                                        break;
                                    }

                                } while (num % 2 != 0 || num == 4);
                            }
                            break;
                        // The computer's second move, when the player opened, only blocks; from
                        // its third move on it tries to win first.
                        case 3:
                            ComputerCheckIfPlayerWillWinning();
                            break;
                        case 5:
                            ComputerCheckIfComputerWillWinning();
                            break;
                        case 7:
                            ComputerCheckIfComputerWillWinning();
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Shows the Shs_Sprite child and hides Shs_Idle while the Shs_Play animator gets the cell
    /// index, then after 0.5 seconds resets the index to -1 and swaps the two objects back.
    /// </summary>
    IEnumerator PlayArmAnimation(int index)
    {
        GameObject.Find("Theme").transform.Find("Shs_Sprite").gameObject.SetActive(true);
        GameObject.Find("Theme").transform.Find("Shs_Idle").gameObject.SetActive(false);

        GameObject.Find("Theme").transform.Find("Shs_Play").GetComponent<Animator>().SetBool("role", true);
        GameObject.Find("Theme").transform.Find("Shs_Play").GetComponent<Animator>().SetInteger("Index", index);
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Theme").transform.Find("Shs_Play").GetComponent<Animator>().SetBool("role", false);
        GameObject.Find("Theme").transform.Find("Shs_Play").GetComponent<Animator>().SetInteger("Index", -1);
        GameObject.Find("Theme").transform.Find("Shs_Sprite").gameObject.SetActive(false);
        GameObject.Find("Theme").transform.Find("Shs_Idle").gameObject.SetActive(true);
    }

    /// <summary>
    /// Plays Bird_Wait one second after starting, returns to Bird two seconds later, and after two
    /// more seconds starts a fresh copy of itself while birdWait is still true, giving a
    /// five-second cycle.
    /// </summary>
    public IEnumerator PlayBirdAnimationWait()
    {
        birdWait = true;
        yield return new WaitForSeconds(1f);
        GameObject.Find("Theme").transform.Find("Bird").GetComponent<Animator>().Play("Bird_Wait");
        yield return new WaitForSeconds(2f);
        GameObject.Find("Theme").transform.Find("Bird").GetComponent<Animator>().Play("Bird");
        yield return new WaitForSeconds(2f);
        if (birdWait)
        {
            StartCoroutine(PlayBirdAnimationWait());
        }
    }

    /// <summary>
    /// Clears birdWait, so a running wait cycle stops at its next check, then plays Bird_Look after
    /// one second.
    /// </summary>
    public IEnumerator PlayBirdAnimationLook()
    {
        birdWait = false;
        yield return new WaitForSeconds(1f);
        GameObject.Find("Theme").transform.Find("Bird").GetComponent<Animator>().Play("Bird_Look");
    }

    /// <summary>
    /// Inactivity prompt: snapshots counter, waits five seconds, and if no mark was placed and it
    /// is still the player's turn, locks the board and plays a theme- and language-specific prompt.
    /// Each prompt coroutine unlocks the free cells and calls this method again, so prompts repeat
    /// while the player stays idle.
    /// </summary>
    public IEnumerator WaitForPlayerPlay()
    {
        Debug.Log("enter WaitForPlayerPlay");
        int c = counter;
        Debug.Log("C before = " + c);
        yield return new WaitForSeconds(5);
        Debug.Log("C after = " + c);

        if (c == counter && playerRole)
        {
            Debug.Log("start anim WaitForPlayerPlay");

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].interactable = false;
            }

            switch (themeName)
            {
                case "S7s":
                    if (LanguagesManagerOnePlayer.instance.LanguageNumberPro == 0)
                    {
                        // Random.Range with int arguments excludes the upper bound, so r is 0 or 1
                        // with equal chance.
                        int r = UnityEngine.Random.Range(0, 2);
                        if (r == 0)
                        {
                            StartCoroutine(PlayIdleAnimationKnockKnock());
                        }
                        else
                        {
                            StartCoroutine(PlayAmimationAfterWait(12));
                        }
                    }
                    else
                    {
                        int r = UnityEngine.Random.Range(0, 2);
                        if (r == 0)
                        {
                            StartCoroutine(PlayAmimationAfterWait(0));
                        }
                        else
                        {
                            StartCoroutine(PlayAmimationAfterWait(36));
                        }
                    }
                    break;
                case "S7sman":
                    if (LanguagesManagerOnePlayer.instance.LanguageNumberPro == 0)
                    {
                        StartCoroutine(PlayIdleAnimationKnockKnock());
                    }
                    else
                    {
                        int r = UnityEngine.Random.Range(0, 2);
                        if (r == 0)
                        {
                            StartCoroutine(PlayAmimationAfterWait(36));
                        }
                        else
                        {
                            StartCoroutine(PlayAmimationAfterWait(41));
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the voice clip at index in the current language's list and drives the Shs_Idle
    /// animator with indexPAW. The four fixed values equal what GetThemeNumberForAnimEnglish or
    /// GetThemeNumberForAnimArabic return for those indexes in the language each caller uses, e.g.
    /// English 12 gives 5 and Arabic 36 gives 14; any other index keeps the previous indexPAW.
    /// </summary>
    IEnumerator PlayAmimationAfterWait(int index)
    {
        if (index == 0)
        {
            indexPAW = 1;
        }
        else if (index == 12)
        {
            indexPAW = 5;
        }
        else if (index == 36)
        {
            indexPAW = 14;
        }
        else if (index == 41)
        {
            indexPAW = 15;
        }
        Debug.Log("PlayAmimationAfterWait");
        // Reads the language from LanguagesManagerOnePlayer, not the cached langNumber.
        if (LanguagesManagerOnePlayer.instance.LanguageNumberPro == 0)
        {
            Debug.Log(" 0 PlayAmimationAfterWait");
            // Music is lowered to 0.01 for the clip and restored to 0.1 afterwards, with a
            // 0.1-second pause on each side.
            AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
            yield return new WaitForSeconds(0.1f);
            AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.EnglishAudioPro[index]);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", false);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("English", indexPAW);
            // Waiting for the clip's length keeps the animator value set exactly as long as the
            // audio plays.
            yield return new WaitForSeconds(AudioManagerOnePlayer.instance.EnglishAudioPro[index].length);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("English", -1);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", true);
            yield return new WaitForSeconds(0.1f);
            AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;
        }
        else
        {
            Debug.Log(" 1 PlayAmimationAfterWait");
            AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
            yield return new WaitForSeconds(0.1f);
            AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.ArabicAudioPro[index]);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", false);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("Arabic", indexPAW);
            yield return new WaitForSeconds(AudioManagerOnePlayer.instance.ArabicAudioPro[index].length);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("Arabic", -1);
            GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", true);
            yield return new WaitForSeconds(0.1f);
            AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;
        }

        // Only free cells are unlocked, so taken cells stay disabled.
        for (int i = 0; i < 9; i++)
        {
            if (checkButtons[i] == false)
            {
                buttons[i].GetComponent<Button>().interactable = true;
            }
        }

        // Restarts the five-second inactivity timer after the prompt.
        StartCoroutine(WaitForPlayerPlay());
    }

    /// <summary>
    /// Swaps the Shs_Idle child for Shs_Idle_Knock for the length of the knock clip with the music
    /// lowered, then unlocks the free cells and restarts the inactivity timer.
    /// </summary>
    public IEnumerator PlayIdleAnimationKnockKnock()
    {
        Debug.Log("Idle Knock Knock");
        yield return new WaitForSeconds(0.5f);
        AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("Theme").transform.Find("Shs_Idle").gameObject.SetActive(false);
        GameObject.Find("Theme").transform.Find("Shs_Idle_Knock").gameObject.SetActive(true);
        AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.KnockKnockPro);
        yield return new WaitForSeconds(AudioManagerOnePlayer.instance.KnockKnockPro.length);
        GameObject.Find("Theme").transform.Find("Shs_Idle_Knock").gameObject.SetActive(false);
        GameObject.Find("Theme").transform.Find("Shs_Idle").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;

        for (int i = 0; i < 9; i++)
        {
            if (checkButtons[i] == false)
            {
                buttons[i].GetComponent<Button>().interactable = true;
            }
        }

        StartCoroutine(WaitForPlayerPlay());
    }

    /// <summary>
    /// Play idles like blink, sing, play sound
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayIdleAnimation()
    {
        Debug.Log("PlayIdleAnimation");
        // Once the last slot holds a value, the whole history is cleared so the picks can repeat.
        if (randomUsedAnim[13] != -1)
        {

            for (int g = 0; g < randomUsedAnim.Length; g++)
            {
                randomUsedAnim[g] = -1;
            }
            Debug.Log("Full");
            
        }
        yield return new WaitForSeconds(1);

        // S7s with English draws from 0 to 36. A pick is retried if it is already in the history
        // or is one of 29 to 34; otherwise it is stored in the first empty slot. The scan stops at
        // the first empty slot, and since slots fill in order, every stored pick is checked before
        // it.
        if (themeName == "S7s")
        {
            int random;
            if (langNumber == 0)
            {

                do
                {
                    randomIndexUsed = false;
                    randomIndexNoConfirm = false;

                    random = UnityEngine.Random.Range(0, 37);

                    for (int i = 0; i < randomUsedAnim.Length; i++)
                    {
                        if (randomUsedAnim[i] == random)
                        {
                            randomIndexUsed = true;
                            break;
                        }
                        else
                        {
                            // These six values are the ones the S7sman English branch keeps; here
                            // they are rejected.
                            if (random == 29 || random == 30 || random == 31 || random == 32 || random == 33 || random == 34)
                            {
                                randomIndexNoConfirm = true;
                                break;
                            }
                            else
                            {
                                if (randomUsedAnim[i] == -1)
                                {
                                    randomUsedAnim[i] = random;
                                    break;
                                }
                            }
                        }
                    }

                } while (randomIndexUsed || randomIndexNoConfirm);

                randomIndexUsed = false;
                randomIndexNoConfirm = false;

                
                // Turns the clip index into the animator value, e.g. 14 gives 5.
                int numEnglish = GetThemeNumberForAnimEnglish(random);

                Debug.Log("sound " + random + "  anim " + numEnglish);

                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
                yield return new WaitForSeconds(0.1f);

                AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.EnglishAudioPro[random]);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("English", numEnglish);
                yield return new WaitForSeconds(AudioManagerOnePlayer.instance.EnglishAudioPro[random].length);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("English", -1);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", true);
                yield return new WaitForSeconds(0.1f);
                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;
            }
            else
            {
                // S7s with Arabic draws from 0 to 50 and rejects the sixteen values 6 to 12, 17 to
                // 24 and 41, which are the only ones the S7sman Arabic branch keeps.
                do
                {
                    randomIndexUsed = false;
                    randomIndexNoConfirm = false;

                    random = UnityEngine.Random.Range(0, 51);
                    for (int i = 0; i < randomUsedAnim.Length; i++)
                    {
                        if (randomUsedAnim[i] == random)
                        {
                            Debug.Log("randomUsedAnim exist");
                            randomIndexUsed = true;
                            break;
                        }
                        else
                        {
                            if(random == 6 || random == 7 || random == 8 || random == 9 || random == 10 || random == 11 || random == 12 || random == 17 || random == 18 || random == 19 || random == 20 || random == 21 || random == 22 || random == 23 || random == 24 || random == 41)
                            {
                                Debug.Log("this number for s7sman");
                                randomIndexNoConfirm = true;
                                break;
                            }
                            else
                            {
                                if (randomUsedAnim[i] == -1)
                                {
                                    randomUsedAnim[i] = random;
                                    break;
                                }
                            }
                        }
                    }

                } while (randomIndexUsed || randomIndexNoConfirm);

                randomIndexUsed = false;
                randomIndexNoConfirm = false;

                // e.g. clip 27 gives animator value 11.
                int numArabic = GetThemeNumberForAnimArabic(random);

                Debug.Log(random);

                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
                yield return new WaitForSeconds(0.1f);

                AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.ArabicAudioPro[random]);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("Arabic", numArabic);
                yield return new WaitForSeconds(AudioManagerOnePlayer.instance.ArabicAudioPro[random].length);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("Arabic", -1);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", true);
                yield return new WaitForSeconds(0.1f);
                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;
            }
        }
        else if (themeName == "S7sman")
        {
            // S7sman with English keeps only clip indexes 29 to 34 from the 0 to 36 range.
            int random;
            if (langNumber == 0)
            {
                do
                {
                    randomIndexUsed = false;
                    randomIndexNoConfirm = false;
                    
                    random = UnityEngine.Random.Range(0, 37);
                    for (int i = 0; i < randomUsedAnim.Length; i++)
                    {
                        if (randomUsedAnim[i] == random)
                        {
                            randomIndexUsed = true;
                            break;
                        }
                        else
                        {
                            // Every value outside 29 to 34 is retried.
                            if (random != 29 && random != 30 && random != 31 && random != 32 && random != 33 && random != 34)
                            {
                                randomIndexNoConfirm = true;
                                break;
                            }
                            else
                            {
                                if (randomUsedAnim[i] == 0)
                                {
                                    randomUsedAnim[i] = random;
                                    break;
                                }
                            }
                        }
                    }

                } while (randomIndexUsed || randomIndexNoConfirm);

                randomIndexNoConfirm = false;
                randomIndexUsed = false;

                int numEnglish = GetThemeNumberForAnimEnglish(random);

                Debug.Log(random);

                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
                yield return new WaitForSeconds(0.1f);

                AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.EnglishAudioPro[random]);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("English", numEnglish);
                yield return new WaitForSeconds(AudioManagerOnePlayer.instance.EnglishAudioPro[random].length);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("English", -1);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", true);
                yield return new WaitForSeconds(0.1f);
                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;
            }
            else
            {
                // S7sman with Arabic keeps only 6 to 12, 17 to 24 and 41 from the 0 to 50 range.
                do
                {
                    randomIndexUsed = false;
                    randomIndexNoConfirm = false;

                    random = UnityEngine.Random.Range(0, 51);

                    for (int i = 0; i < randomUsedAnim.Length; i++)
                    {
                        if (randomUsedAnim[i] == random)
                        {
                            Debug.Log("randomUsedAnim exist");
                            randomIndexUsed = true;
                            break;
                        }
                        else
                        {
                            if (random != 6 && random != 7 && random != 8 && random != 9 && random != 10 && random != 11 && random != 12 && random != 17 && random != 18 && random != 19 && random != 20 && random != 21 && random != 22 && random != 23 && random != 24 && random != 41)
                            {
                                Debug.Log("this number for s7sman");
                                randomIndexNoConfirm = true;
                                break;
                            }
                            else
                            {
                                if (randomUsedAnim[i] == -1)
                                {
                                    randomUsedAnim[i] = random;
                                    break;
                                }
                            }
                        }
                    }

                } while (randomIndexUsed || randomIndexNoConfirm);

                randomIndexUsed = false;
                randomIndexNoConfirm = false;

                int numArabic = GetThemeNumberForAnimArabic(random);

                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.01f;
                yield return new WaitForSeconds(0.1f);

                AudioManagerOnePlayer.instance.SourceEffectPro.PlayOneShot(AudioManagerOnePlayer.instance.ArabicAudioPro[random]);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("Arabic", numArabic);
                // The Mobile animator gets the same value as Shs_Idle and is reset to -1 with it
                // when the clip ends.
                GameObject.Find("Theme").transform.Find("Mobile").GetComponent<Animator>().SetInteger("Mobile", numArabic);
                yield return new WaitForSeconds(AudioManagerOnePlayer.instance.ArabicAudioPro[random].length);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetInteger("Arabic", -1);
                GameObject.Find("Theme").transform.Find("Mobile").GetComponent<Animator>().SetInteger("Mobile", -1);
                GameObject.Find("Theme").transform.Find("Shs_Idle").GetComponent<Animator>().SetBool("Shs", true);
                yield return new WaitForSeconds(0.1f);
                AudioManagerOnePlayer.instance.SourceMusicPro.volume = 0.1f;
            }
        }

        // Unlocks only the free cells, ending the lock set in WhoIsRole.
        for (int i = 0; i < 9; i++)
        {
            if (checkButtons[i] == false)
            {
                buttons[i].GetComponent<Button>().interactable = true;
            }
        }
        Debug.Log("Call WaitForPlayerPlay function from PlayIdleAnimation");
        StartCoroutine(WaitForPlayerPlay());
    }

    /// <summary>
    /// Groups Arabic clip indexes 0 to 50 into animator values 1 to 17 by fixed ranges, e.g. 20
    /// falls in 19 to 24 and gives 9. Any index outside 0 to 50 returns 0.
    /// </summary>
    int GetThemeNumberForAnimArabic(int r)
    {
        if (r == 0 || r == 1)
        {
            return 1;
        }
        else if (r == 2)
        {
            return 2;
        }
        else if (r == 3 || r == 4 || r == 5)
        {
            return 3;
        }
        else if (r == 6 || r == 7)
        {
            return 4;
        }
        else if (r == 8 || r == 9 || r == 10 || r == 11)
        {
            return 5;
        }
        else if (r == 12)
        {
            return 6;
        }
        else if (r == 13 || r == 14 || r == 15 || r == 16)
        {
            return 7;
        }
        else if (r == 17 || r == 18)
        {
            return 8;
        }
        else if (r == 19 || r == 20 || r == 21 || r == 22 || r == 23 || r == 24)
        {
            return 9;
        }
        else if (r == 25 || r == 26)
        {
            return 10;
        }
        else if (r == 27 || r == 28 || r == 29 || r == 30 || r == 31)
        {
            return 11;
        }
        else if (r == 32 || r == 33)
        {
            return 12;
        }
        else if (r == 34 || r == 35)
        {
            return 13;
        }
        else if (r == 36 || r == 37 || r == 38 || r == 39 || r == 40)
        {
            return 14;
        }
        else if (r == 41)
        {
            return 15;
        }
        else if (r == 42 || r == 43 || r == 44 || r == 45 || r == 46)
        {
            return 16;
        }
        else if (r == 47 || r == 48 || r == 49 || r == 50)
        {
            return 17;
        }

        return 0;
    }

    /// <summary>
    /// Groups English clip indexes 0 to 36 into animator values 1 to 15, e.g. 30 gives 10 and 35 or
    /// 36 gives 15. Any index outside 0 to 36 returns 0.
    /// </summary>
    int GetThemeNumberForAnimEnglish(int r)
    {
        if (r == 0 || r == 1 || r == 2)
            return 1;
        else if (r == 3 || r == 4)
            return 2;
        else if (r == 5 || r == 6)
        {
            return 3;
        }
        else if (r == 7 || r == 8 || r == 9 || r == 10 || r == 11)
        {
            return 4;
        }
        else if (r == 12 || r == 13 || r == 14 || r == 15 || r == 16 || r == 17)
        {
            return 5;
        }
        else if (r == 18 || r == 19 || r == 20 || r == 21 || r == 22 || r == 23)
        {
            return 6;
        }
        else if (r == 24 || r == 25 || r == 26)
        {
            return 7;
        }
        else if (r == 27 || r == 28)
        {
            return 8;
        }
        else if (r == 29)
        {
            return 9;
        }
        else if (r == 30)
        {
            return 10;
        }
        else if (r == 31)
        {
            return 11;
        }
        else if (r == 32)
        {
            return 12;
        }
        else if (r == 33)
        {
            return 13;
        }
        else if (r == 34)
        {
            return 14;
        }
        else if (r == 35 || r == 36)
        {
            return 15;
        }

        return 0;
    }


    /// <summary>
    /// if the next move will make player win then we will draw in it 
    /// </summary>
    void ComputerCheckIfPlayerWillWinning()
    {
        if (((playerChar == checkValues[0, 0] && playerChar == checkValues[0, 1] && checkButtons[2] == false) ||
            (playerChar == checkValues[0, 0] && playerChar == checkValues[0, 2] && checkButtons[1] == false) ||
            (playerChar == checkValues[0, 1] && playerChar == checkValues[0, 2] && checkButtons[0] == false)))
        {
            DrawChar(0, 1, 2);
        }
        else if (((playerChar == checkValues[1, 0] && playerChar == checkValues[1, 1] && checkButtons[5] == false) ||
         (playerChar == checkValues[1, 0] && playerChar == checkValues[1, 2] && checkButtons[4] == false) ||
         (playerChar == checkValues[1, 1] && playerChar == checkValues[1, 2] && checkButtons[3] == false)))
        {
            DrawChar(3, 4, 5);

        }
        else if (((playerChar == checkValues[2, 0] && playerChar == checkValues[2, 1] && checkButtons[8] == false) ||
         (playerChar == checkValues[2, 0] && playerChar == checkValues[2, 2] && checkButtons[7] == false) ||
         (playerChar == checkValues[2, 1] && playerChar == checkValues[2, 2] && checkButtons[6] == false)))
        {
            DrawChar(6, 7, 8);

        }
        else if (((playerChar == checkValues[0, 0] && playerChar == checkValues[1, 0] && checkButtons[6] == false) ||
        (playerChar == checkValues[0, 0] && playerChar == checkValues[2, 0] && checkButtons[3] == false) ||
        (playerChar == checkValues[1, 0] && playerChar == checkValues[2, 0] && checkButtons[0] == false)))
        {
            DrawChar(0, 3, 6);

        }
        else if (((playerChar == checkValues[0, 1] && playerChar == checkValues[1, 1] && checkButtons[7] == false) ||
        (playerChar == checkValues[0, 1] && playerChar == checkValues[2, 1] && checkButtons[4] == false) ||
        (playerChar == checkValues[1, 1] && playerChar == checkValues[2, 1] && checkButtons[1] == false)))
        {
            DrawChar(1, 4, 7);
        }
        else if (((playerChar == checkValues[0, 2] && playerChar == checkValues[1, 2] && checkButtons[8] == false) ||
        (playerChar == checkValues[0, 2] && playerChar == checkValues[2, 2] && checkButtons[5] == false) ||
        (playerChar == checkValues[1, 2] && playerChar == checkValues[2, 2] && checkButtons[2] == false)))
        {
            DrawChar(2, 5, 8);

        }
        else if (((playerChar == checkValues[0, 0] && playerChar == checkValues[1, 1] && checkButtons[8] == false) ||
        (playerChar == checkValues[0, 0] && playerChar == checkValues[2, 2] && checkButtons[4] == false) ||
        (playerChar == checkValues[1, 1] && playerChar == checkValues[2, 2] && checkButtons[0] == false)))
        {
            DrawChar(0, 4, 8);

        }
        else if (((playerChar == checkValues[0, 2] && playerChar == checkValues[1, 1] && checkButtons[6] == false) ||
        (playerChar == checkValues[0, 2] && playerChar == checkValues[2, 0] && checkButtons[4] == false) ||
        (playerChar == checkValues[1, 1] && playerChar == checkValues[2, 0] && checkButtons[2] == false)))
        {
            DrawChar(2, 4, 6);

        }
        else
        {
            DrawCharRandom();
            Debug.Log("random hard");
        }
    }

    /// <summary>
    /// Same scan as the blocking check but for computerChar, so the computer completes its own line
    /// when it can; with no such line it falls back to blocking, and from there to a random cell.
    /// </summary>
    void ComputerCheckIfComputerWillWinning()
    {
        if (((computerChar == checkValues[0, 0] && computerChar == checkValues[0, 1] && checkButtons[2] == false) ||
            (computerChar == checkValues[0, 0] && computerChar == checkValues[0, 2] && checkButtons[1] == false) ||
            (computerChar == checkValues[0, 1] && computerChar == checkValues[0, 2] && checkButtons[0] == false)))
        {
            DrawChar(0, 1, 2);
        }
        else if (((computerChar == checkValues[1, 0] && computerChar == checkValues[1, 1] && checkButtons[5] == false) ||
         (computerChar == checkValues[1, 0] && computerChar == checkValues[1, 2] && checkButtons[4] == false) ||
         (computerChar == checkValues[1, 1] && computerChar == checkValues[1, 2] && checkButtons[3] == false)))
        {
            DrawChar(3, 4, 5);
        }
        else if (((computerChar == checkValues[2, 0] && computerChar == checkValues[2, 1] && checkButtons[8] == false) ||
         (computerChar == checkValues[2, 0] && computerChar == checkValues[2, 2] && checkButtons[7] == false) ||
         (computerChar == checkValues[2, 1] && computerChar == checkValues[2, 2] && checkButtons[6] == false)))
        {
            DrawChar(6, 7, 8);
        }
        else if (((computerChar == checkValues[0, 0] && computerChar == checkValues[1, 0] && checkButtons[6] == false) ||
        (computerChar == checkValues[0, 0] && computerChar == checkValues[2, 0] && checkButtons[3] == false) ||
        (computerChar == checkValues[1, 0] && computerChar == checkValues[2, 0] && checkButtons[0] == false)))
        {
            DrawChar(0, 3, 6);
        }
        else if (((computerChar == checkValues[0, 1] && computerChar == checkValues[1, 1] && checkButtons[7] == false) ||
        (computerChar == checkValues[0, 1] && computerChar == checkValues[2, 1] && checkButtons[4] == false) ||
        (computerChar == checkValues[1, 1] && computerChar == checkValues[2, 1] && checkButtons[1] == false)))
        {
            DrawChar(1, 4, 7);
        }
        else if (((computerChar == checkValues[0, 2] && computerChar == checkValues[1, 2] && checkButtons[8] == false) ||
        (computerChar == checkValues[0, 2] && computerChar == checkValues[2, 2] && checkButtons[5] == false) ||
        (computerChar == checkValues[1, 2] && computerChar == checkValues[2, 2] && checkButtons[2] == false)))
        {
            DrawChar(2, 5, 8);
        }
        else if (((computerChar == checkValues[0, 0] && computerChar == checkValues[1, 1] && checkButtons[8] == false) ||
        (computerChar == checkValues[0, 0] && computerChar == checkValues[2, 2] && checkButtons[4] == false) ||
        (computerChar == checkValues[1, 1] && computerChar == checkValues[2, 2] && checkButtons[0] == false)))
        {
            DrawChar(0, 4, 8);
        }
        else if (((computerChar == checkValues[0, 2] && computerChar == checkValues[1, 1] && checkButtons[6] == false) ||
        (computerChar == checkValues[0, 2] && computerChar == checkValues[2, 0] && checkButtons[4] == false) ||
        (computerChar == checkValues[1, 1] && computerChar == checkValues[2, 0] && checkButtons[2] == false)))
        {
            DrawChar(2, 4, 6);
        }
        else
        {
            ComputerCheckIfPlayerWillWinning();
        }
    }

    /// <summary>
    /// Places at the first free cell among the three given indexes, in the order passed; if all
    /// three are taken, no move is made.
    /// </summary>
    void DrawChar(int num1, int num2, int num3)
    {
        int[] numbers = { num1, num2, num3 };
        for (int i = 0; i < 3; i++)
        {
            if (checkButtons[numbers[i]] == false)
            {
                Buttons(numbers[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Draws 0 to 8 until it hits a free cell. It returns only once a free cell is found, so it
    /// needs at least one; ComputerRole calls it at most at counter 8, when one cell is left.
    /// </summary>
    void DrawCharRandom()
    {
        do
        {
            int num = UnityEngine.Random.Range(0, 9);
            if (checkButtons[num] == false)
            {
                Buttons(num);
                break;
            }

        } while (true);
    }

    /// <summary>
    /// Choose a theme and set the animator
    /// </summary>
    public void ApplyTheme()
    {
        switch (themeName)
        {
            case "S7s":
                indexAnim = 0;
                GameObject S7s = Instantiate(Resources.Load("S7S_Theme", typeof(GameObject))) as GameObject;
                S7s.name = "Theme";
                buttonPause.image.sprite = spritesPaues[indexAnim];
                buttonPlayAgain.image.sprite = spritesPlayAgain[indexAnim];
                buttonSound.image.sprite = spritesSound[indexAnim];
                buttonMainMenu.image.sprite = spritesMainMenu[indexAnim];
                buttonPlay.image.sprite = spritesPlay[indexAnim];
                break;
            case "S7sman":
                indexAnim = 1;
                GameObject S7sman = Instantiate(Resources.Load("S7sman_Theme", typeof(GameObject))) as GameObject;
                S7sman.name = "Theme";
                buttonPause.image.sprite = spritesPaues[indexAnim];
                buttonPlayAgain.image.sprite = spritesPlayAgain[indexAnim];
                buttonSound.image.sprite = spritesSound[indexAnim];
                buttonMainMenu.image.sprite = spritesMainMenu[indexAnim];
                buttonPlay.image.sprite = spritesPlay[indexAnim];
                textScoreOfCoins.color = new Color32(255, 255, 255, 255);
                textScoreOfHearts.color = new Color32(255, 255, 255, 255);
                break;
        }
    }

    /// <summary>
    /// Waits one second, plays the line sound, and shows one of the four line objects at fixed
    /// local coordinates: 1 to 3 are the rows top to bottom, 4 to 6 the columns left to right, 7
    /// the diagonal through cells 0, 4 and 8, and 8 the one through 2, 4 and 6. It then starts
    /// NextRound.
    /// </summary>
    IEnumerator DrawSlitWin(int num)
    {
        yield return new WaitForSeconds(1);
        AudioManagerOnePlayer.instance.WinLineDrowAudio();
        switch (num)
        {
            case 1:
                slitWinHorizantol.SetActive(true);
                slitWinHorizantol.transform.localPosition = new Vector3(-0.09f, -1.29f, 0);
                break;
            case 2:
                slitWinHorizantol.SetActive(true);
                slitWinHorizantol.transform.localPosition = new Vector3(0f, -2.63f, 0);
                break;
            case 3:
                slitWinHorizantol.SetActive(true);
                slitWinHorizantol.transform.localPosition = new Vector3(-0.23f, -3.89f, 0);
                break;
            case 4:
                slitWinVertical.SetActive(true);
                slitWinVertical.transform.localPosition = new Vector3(-1.3f, -2.5f, 0);
                break;
            case 5:
                slitWinVertical.SetActive(true);
                slitWinVertical.transform.localPosition = new Vector3(-0.19f, -2.5f, 0);
                break;
            case 6:
                slitWinVertical.SetActive(true);
                slitWinVertical.transform.localPosition = new Vector3(0.84f, -2.5f, 0);
                break;
            case 7:
                slitWinDiagonal_1.SetActive(true);
                slitWinDiagonal_1.transform.localPosition = new Vector3(-0.2f, -2.68f, 0);
                break;
            case 8:
                slitWinDiagonal_2.SetActive(true);
                slitWinDiagonal_2.transform.localPosition = new Vector3(-0.16f, -2.52f, 0);
                break;
        }

        StartCoroutine(NextRound());
    }

    /// <summary>
    /// Shows the round pop-up half a second after a board ends. After the last board it hides the
    /// next-round button and starts Rounds; after any earlier board it only advances counterRound,
    /// and the next board starts when PlayAgain is called.
    /// </summary>
    IEnumerator NextRound()
    {
        imageTotalCoins.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        PopUpMessage();

        if (counterRound == round)
        {
            buttonNextRound.gameObject.SetActive(false);

            // PopUpMessage has just started ShowScoreEveryRound, which clears this flag only after
            // its first wait, so it still reads true here. The 5-second wait outlasts that tally's
            // 4.0 seconds of delays (0.5 + 0.7 × 5), so the tally finishes before Rounds hides the
            // panel.
            if (playerWonEveryRound)
            {
                yield return new WaitForSeconds(5);
                StartCoroutine(Rounds());
            }
            else
            {
                playerWonEveryRound = false;
                yield return new WaitForSeconds(1);
                StartCoroutine(Rounds());
            }
        }
        else
        {
            counterRound++;
        }
    }

    /// <summary>
    /// Shows the round panel with the round number, both board-win counts and the stored
    /// PlayerScore, using English or Arabic fonts by langNumber. A player win starts the score
    /// tally; a computer win or a draw shows the next-round button at once.
    /// </summary>
    void PopUpMessage()
    {

        poUpMessageCounter++;
        panelRoundScore.SetActive(true);
        if (langNumber == 0)
        {
            textRoundCount.font = LanguagesManagerOnePlayer.instance.FontEnglish;
            textRoundComputer.font = LanguagesManagerOnePlayer.instance.FontEnglish;
            textRoundPlayer.font = LanguagesManagerOnePlayer.instance.FontEnglish;
            textPlayerScoreRound.font = LanguagesManagerOnePlayer.instance.FontEnglish;
            textCalculateScoreRound.font = LanguagesManagerOnePlayer.instance.FontEnglish;

            textRoundCount.text = "Round " + counterRound;
            textRoundComputer.text = "S7S = " + computerScoreInRound;
            textRoundPlayer.text = "You = " + playerScoreInRound;
            textPlayerScoreRound.text = "YourScore = " + PlayerPrefs.GetInt("PlayerScore");

            //if player won the round
            if (playerWonEveryRound)
            {
                textCalculateScoreRound.text = "Your Score";
                StartCoroutine(ShowScoreEveryRound());
            }
            else
            {
                buttonNextRound.gameObject.SetActive(true);
            }
            // When the count of pop-ups equals round, the next-round button is shown even after a
            // player win.
            if (round == poUpMessageCounter)
            {
                buttonNextRound.gameObject.SetActive(true);
            }
        }
        else
        {
            textRoundCount.font = LanguagesManagerOnePlayer.instance.FontArabic;
            textRoundComputer.font = LanguagesManagerOnePlayer.instance.FontArabic;
            textRoundPlayer.font = LanguagesManagerOnePlayer.instance.FontArabic;
            textPlayerScoreRound.font = LanguagesManagerOnePlayer.instance.FontArabic;
            textCalculateScoreRound.font = LanguagesManagerOnePlayer.instance.FontArabic;

            // Each Arabic label is passed through ArabicSupport.ArabicFixer.Fix, and the number is
            // placed before the fixed text rather than after it as in the English labels.
            textRoundCount.text = counterRound + ArabicSupport.ArabicFixer.Fix("الجولة ");
            textRoundComputer.text = computerScoreInRound + ArabicSupport.ArabicFixer.Fix("سحس = ");
            textRoundPlayer.text = playerScoreInRound + ArabicSupport.ArabicFixer.Fix("انت = ");
            textPlayerScoreRound.text = PlayerPrefs.GetInt("PlayerScore") + ArabicSupport.ArabicFixer.Fix("مجموع النقاط = ");

            //if player won the round
            if (playerWonEveryRound)
            {
                textCalculateScoreRound.text = ArabicSupport.ArabicFixer.Fix("مجموع نقاطك ");
                StartCoroutine(ShowScoreEveryRound());
            }
            else
            {
                buttonNextRound.gameObject.SetActive(true);
            }
            if (round == poUpMessageCounter)
            {
                buttonNextRound.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Steps the tally text through the stored score, "+", the mode's bonus and "score + bonus" at
    /// 0.7-second intervals. The bonus shown is text chosen here; the stored score changes only in
    /// AddScoreEveryRound, which is why the score label is rebuilt after that call.
    /// </summary>
    IEnumerator ShowScoreEveryRound()
    {
        yield return new WaitForSeconds(0.5f);
        panelCalculateScoreRound.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        textCalculateScoreRound.text = PlayerPrefs.GetInt("PlayerScore").ToString();
        yield return new WaitForSeconds(0.7f);
        textCalculateScoreRound.text = "+";
        yield return new WaitForSeconds(0.7f);
        switch (gamePlayMode)
        {
            case "Easy":
                textCalculateScoreRound.text = "1";
                yield return new WaitForSeconds(0.7f);
                textCalculateScoreRound.text = PlayerPrefs.GetInt("PlayerScore").ToString() + " + 1";
                break;
            case "Medium":
                textCalculateScoreRound.text = "2";
                yield return new WaitForSeconds(0.7f);
                textCalculateScoreRound.text = PlayerPrefs.GetInt("PlayerScore").ToString() + " + 2";
                break;
            case "Hard":
                textCalculateScoreRound.text = "3";
                yield return new WaitForSeconds(0.7f);
                textCalculateScoreRound.text = PlayerPrefs.GetInt("PlayerScore").ToString() + " + 3";
                break;
            default:
                break;
        }
        yield return new WaitForSeconds(0.7f);

        panelCalculateScoreRound.SetActive(false);
        textCalculateScoreRound.text = string.Empty;
        // Runs after the panel is hidden, so the animation shows the score from before the update.
        ScoreManager.instance.AddScoreEveryRound();

        if (langNumber == 0)
        {
            textPlayerScoreRound.font = LanguagesManagerOnePlayer.instance.FontEnglish;
            textPlayerScoreRound.text = "YourScore = " + PlayerPrefs.GetInt("PlayerScore");
        }
        else
        {
            textPlayerScoreRound.font = LanguagesManagerOnePlayer.instance.FontArabic;
            textPlayerScoreRound.text = PlayerPrefs.GetInt("PlayerScore") + ArabicSupport.ArabicFixer.Fix("مجموع النقاط = ");
        }
        // On the pop-up whose count equals round, the next-round button is hidden once the tally
        // ends; otherwise it is shown.
        if (round == poUpMessageCounter)
        {
            Debug.Log("==");
            buttonNextRound.gameObject.SetActive(false);
        }
        else
        {
            buttonNextRound.gameObject.SetActive(true);
        }
        // Clearing the flag means the next board counts as a player win only if PlayerWon sets it
        // again.
        playerWonEveryRound = false;
    }

    /// <summary>
    /// Settles the match after the last board by comparing board wins. More player wins: score and
    /// coins are read before and after the ScoreManager updates so the panel can count up one step
    /// at a time, then a heart is added and ads start. More computer wins: a heart is subtracted
    /// and the Shs_Win_Background child and panelShsWin are shown. A tie reopens the round panel
    /// for a replay.
    /// </summary>
    IEnumerator Rounds()
    {
        yield return new WaitForSeconds(0.5f);
        panelRoundScore.SetActive(false);
        if (playerScoreInRound > computerScoreInRound)
        {
            AudioManagerOnePlayer.instance.SourceMusicPro.Stop();

            // Reading PlayerPrefs before and after CalculateScore gives the span to animate, e.g.
            // 10 before and 13 after shows 10, 11, 12, 13 at 0.3-second steps.
            int score = PlayerPrefs.GetInt("PlayerScore");
            ScoreManager.instance.CalculateScore();
            int totalScore = PlayerPrefs.GetInt("PlayerScore");

            int coins = PlayerPrefs.GetInt("Coins");
            ScoreManager.instance.AddCoins();
            int totlaCoins = PlayerPrefs.GetInt("Coins");

            yield return new WaitForSeconds(0.5f);

            GameObject.Find("Theme").transform.Find("Shs_lose_Background").gameObject.SetActive(true);
            UIOnePlayerController.instance.PanelGame.SetActive(false);
            panelShsLose.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            if (langNumber == 0)
            {
                textTitleScore.font = LanguagesManagerOnePlayer.instance.FontEnglish;
                textTitleScore.text = "Your Score";
            }
            else
            {
                textTitleScore.font = LanguagesManagerOnePlayer.instance.FontArabic;
                textTitleScore.text = ArabicSupport.ArabicFixer.Fix("مجموع النقاط");
            }
            yield return new WaitForSeconds(0.5f);
            textTotalScore.text = score.ToString();
            // If the update did not raise the score, lengthScore is 0 or negative and the loop is
            // skipped.
            int lengthScore = totalScore - score;
            for (int i = 1; i <= lengthScore; i++)
            {
                yield return new WaitForSeconds(0.3f);
                score++;
                textTotalScore.text = score.ToString();
            }

            yield return new WaitForSeconds(0.5f);

            if (langNumber == 0)
            {
                textTitleCoins.font = LanguagesManagerOnePlayer.instance.FontEnglish;
                textTitleCoins.text = "Coins";
            }
            else
            {
                textTitleCoins.font = LanguagesManagerOnePlayer.instance.FontArabic;
                textTitleCoins.text = ArabicSupport.ArabicFixer.Fix("القروش");
            }
            imageTotalCoins.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            textTotalCoins.text = coins.ToString();
            // Same count-up for coins, at 0.2-second steps.
            int lengthCoins = totlaCoins - coins;
            Debug.Log(coins);
            Debug.Log(totlaCoins);
            Debug.Log(lengthCoins);
            Debug.Log(".......");
            for (int i = 1; i <= lengthCoins; i++)
            {
                yield return new WaitForSeconds(0.2f);
                coins++;
                textTotalCoins.text = coins.ToString();
            }

            if (LanguagesManagerOnePlayer.instance.LanguageNumberPro == 0)
            {
                AudioManagerOnePlayer.instance.AudioS7sLose(0);
                yield return new WaitForSeconds(3);
            }
            else
            {
                AudioManagerOnePlayer.instance.AudioS7sLose(1);
                yield return new WaitForSeconds(3);
            }
            ScoreManager.instance.AddHearts();
            yield return new WaitForSeconds(1f);
            ShowAds.instance.StartAdvertisements();
        }
        else if (computerScoreInRound > playerScoreInRound)
        {
            AudioManagerOnePlayer.instance.SourceMusicPro.Stop();
            ScoreManager.instance.SubtractHearts();
            GameObject.Find("Theme").transform.Find("Shs_Win_Background").gameObject.SetActive(true);
            UIOnePlayerController.instance.PanelGame.SetActive(false);
            panelShsWin.SetActive(true);

            if (LanguagesManagerOnePlayer.instance.LanguageNumberPro == 0)
            {
                AudioManagerOnePlayer.instance.AudioS7sWin(0);
                yield return new WaitForSeconds(3);
            }
            else
            {
                AudioManagerOnePlayer.instance.AudioS7sWin(1);
                yield return new WaitForSeconds(3);
            }
            yield return new WaitForSeconds(1f);
            ShowAds.instance.StartAdvertisements();
        }
        else if (computerScoreInRound == playerScoreInRound)
        {
            // A tie shows the pop-up again with the play-again button in place of next-round, and
            // resets counterRound and both board-win counts so a replay starts from round 1.
            PopUpMessage();
            buttonNextRound.gameObject.SetActive(false);
            buttonPLayAgainRound.gameObject.SetActive(true);
            counterRound = 1;
            playerScoreInRound = 0;
            computerScoreInRound = 0;
        }

        // Runs for every outcome, clearing any winning line left on screen before the score is
        // posted.
        slitWinVertical.SetActive(false);
        slitWinHorizantol.SetActive(false);
        slitWinDiagonal_1.SetActive(false);
        slitWinDiagonal_2.SetActive(false);

        PostScore.instance.OnClicked();

    }
    #endregion

}
