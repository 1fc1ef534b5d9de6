/*
 * Runs a two-player, multi-round noughts and crosses match on one device. Round sets how many
 * rounds to play and opens the first one. Each cell button calls Buttons, which maps its index to
 * a grid cell and passes it to ClickOnButton; that method places the current mark, checks for a
 * line or a full board, and passes the turn. A finished round starts coroutines that draw the
 * winning line and show the round result, and after the last round they compare totals and show
 * the overall winner. PlayAgain clears the board, and SwitchPlayers picks who opens the next round
 * with X.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;


public class GameManagerTwoPlayer : MonoBehaviour
{
    /// <summary>
    /// Marks placed this round, by [row, col]. ClickOnButton writes a mark here and then copies it
    /// into the matching text, and PlayAgain clears every entry to an empty string.
    /// </summary>
    private string[,] checkValues = new string[3, 3];
    /// <summary>
    /// The mark the next click places, "X" or "O". Every round starts with "X", and the mark flips
    /// after each move that does not end the round.
    /// </summary>
    private string character;
    /// <summary>
    /// The mark each player owns this round. Whoever opens a round is given "X", so these two swap
    /// when player two opens.
    /// </summary>
    private string playerOneChar;
    private string playerTwoChar;
    /// <summary>
    /// Result of the last finished round: "player1", "player2" or "Draw". SwitchPlayers clears a
    /// draw to empty once it has used it, but a win stays until the next result overwrites it.
    /// </summary>
    private string whoIsWon;
    /// <summary>
    /// Marks placed this round, from 0 to 9. Reaching 9 with no completed line is a draw.
    /// </summary>
    private int counter;
    private int playerOneScore;
    private int playerTwoScore;
    /// <summary>
    /// Total rounds in the match, set by Round. roundCounter is the 1-based number of the round in
    /// play, and NextRound ends the match when the two are equal.
    /// </summary>
    private int round;
    private int indexOfPosition;
    private int row;
    private int col;
    private int roundCounter;

    private int adsCount;
    private bool[] checkButtons = new bool[9];
    /// <summary>
    /// True when player one opened the current round. SwitchPlayers uses it only when there is no
    /// stored result.
    /// </summary>
    private bool whoIsRole;
    /// <summary>
    /// Whose turn it is. WhoIsRole toggles this flag and playerTowRole together, so starting from
    /// true and false they stay opposite.
    /// </summary>
    private bool playerOneRole;
    private bool playerTowRole;
    /// <summary>
    /// Set when a round ends by a line or a full board. It stops the turn switch in ClickOnButton
    /// and makes it disable the cell buttons.
    /// </summary>
    private bool endOfGame;

    [SerializeField]
    private Text[] texts;
    [SerializeField]
    private Button[] buttons;
    [SerializeField]
    private SpriteRenderer[] sprites;
    [SerializeField]
    private Text textWinners;
    [SerializeField]
    private Text textRoundWin;
    [SerializeField]
    private Text textplayerOneScore;
    [SerializeField]
    private Text textplayerTwoScore;
    [SerializeField]
    private GameObject panelFirstPlayer;
    [SerializeField]
    private Text textPlayerRole;
    [SerializeField]
    private Image xoPlayer1;
    [SerializeField]
    private Image xoPlayer2;
    [SerializeField]
    private SpriteRenderer spriteX;
    [SerializeField]
    private SpriteRenderer spriteO;
    [SerializeField]
    private SpriteRenderer spriteEmpty;
    [SerializeField]
    private GameObject slitWinVertical;
    [SerializeField]
    private GameObject slitWinHorizantol;
    [SerializeField]
    private GameObject slitWinDiagonal_1;
    [SerializeField]
    private GameObject slitWinDiagonal_2;
    [SerializeField]
    private GameObject panelWin;
    [SerializeField]
    private GameObject panelRound;
    [SerializeField]
    private GameObject panelGame;
    [SerializeField]
    private Image imagePlayerOneGreen;
    [SerializeField]
    private Image imagePlayerTwoGreen;
    [SerializeField]
    private Text textRound;
    [SerializeField]
    private GameObject panelNextRound;
    [SerializeField]
    private Button buttonNextRound;

    /// <summary>
    /// Player one opens the first round as X, and the round counter starts at 1. Round, not Start,
    /// launches the first StartGame.
    /// </summary>
    void Start ()
    {
        character = "X";
        playerOneChar = "X";
        playerTwoChar = "O";
        xoPlayer1.sprite = spriteX.sprite;
        xoPlayer2.sprite = spriteO.sprite;
        counter = 0;
        playerOneScore = 0;
        playerTwoScore = 0;
        whoIsRole = true;
        playerOneRole = true;
        roundCounter = 1;
        LiveManager.instance.CurrentTimePro = System.DateTime.Now;
    }
    /// <summary>
    /// Updates the live manager's time, then saves it as a string under the "CurrentTime"
    /// preference key.
    /// </summary>
    private void OnApplicationQuit()
    {
        LiveManager.instance.CurrentTimePro = System.DateTime.Now;
        PlayerPrefs.SetString("CurrentTime", LiveManager.instance.CurrentTimePro.ToString());
    }
    /// <summary>
    /// Entry point for a match: value is the number of rounds, and the first round always opens
    /// with player one.
    /// </summary>
    public void Round(int value)
    {
        round = value;
        if(LanguagesManagerTwoPlayer.instance.LanguageNumberPro == 0)
            StartCoroutine(StartGame("Player 1 First"));
        else
            StartCoroutine(StartGame(ArabicSupport.ArabicFixer.Fix("البداية مع اللاعب الاول")));
    }

    /// <summary>
    /// Waits 0.5 s, then shows the who-starts banner for 2 s in a font matching the language. After
    /// that it highlights the player whose turn it is and makes all nine cell buttons interactable,
    /// about 2.5 s after the call.
    /// </summary>
    IEnumerator StartGame(string name)
    {
        yield return new WaitForSeconds(0.5f);
        if (LanguagesManagerTwoPlayer.instance.LanguageNumberPro == 0)
        {
            textPlayerRole.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
            textPlayerRole.text = name;
        }
        else
        {
            textPlayerRole.font = LanguagesManagerTwoPlayer.instance.FontArabic;
            textPlayerRole.text = name;
        }
        panelFirstPlayer.SetActive(true);
        yield return new WaitForSeconds(2f);
        panelFirstPlayer.SetActive(false);
        if (playerOneRole)
        {
            imagePlayerOneGreen.gameObject.SetActive(true);
            imagePlayerTwoGreen.gameObject.SetActive(false);
        }
        else
        {
            imagePlayerOneGreen.gameObject.SetActive(false);
            imagePlayerTwoGreen.gameObject.SetActive(true);
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = true;
        }
    }
    public void Home()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Replay()
    {
         SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Maps a cell index from 0 to 8 to row index / 3 and column index % 3; for example, 5 gives
    /// row 1, column 2. Any other index does nothing.
    /// </summary>
    public void Buttons(int index)
    {
        switch(index)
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
    /// Places the current mark in a cell and hides that cell's button so it can't be picked again
    /// this round. It then checks for a result before passing the turn.
    /// </summary>
    private void ClickOnButton(int row ,int col , int indexOfButtonAndTextAndImage)
    {
        checkButtons[indexOfButtonAndTextAndImage] = true;
        checkValues[row, col] = character;
        texts[indexOfButtonAndTextAndImage].text = checkValues[row, col];

        AudioManagerTwoPlayer.instance.XOCharDrowAudio();
        if(character == "X")
            sprites[indexOfButtonAndTextAndImage].sprite = spriteX.sprite;
        else
           sprites[indexOfButtonAndTextAndImage].sprite = spriteO.sprite;
        buttons[indexOfButtonAndTextAndImage].gameObject.SetActive(false);
        counter++;
        // The check must run before SwitchCharacter, because CheckWinners looks for three of the
        // current character; after the switch it would test the other mark.
        CheckWinners();
        if(endOfGame == false)
        {
            SwitchCharacter();
            WhoIsRole();
        }
        else
        {
            // Round over: disable every Button component so the remaining cells ignore clicks
            // until PlayAgain re-enables them.
            for(int i =0;i<buttons.Length;i++)
            {
                buttons[i].GetComponent<Button>().enabled = false;
            }
        }
    }

    private void SwitchCharacter()
    {
        if (character == "X")
            character = "O";
        else if (character == "O")
            character = "X";
    }
    /// <summary>
    /// Flips both turn flags and moves the green highlight to the player who moves next.
    /// </summary>
    private void WhoIsRole()
    {
        playerOneRole = !playerOneRole;
        playerTowRole = !playerTowRole;
        if (playerOneRole)
        {
            imagePlayerOneGreen.gameObject.SetActive(true);
            imagePlayerTwoGreen.gameObject.SetActive(false);
        }
        else
        {
            imagePlayerOneGreen.gameObject.SetActive(false);
            imagePlayerTwoGreen.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Tests the eight lines against the current mark only, since only the player who just moved
    /// can have completed one. The first match draws its line (1-3 are rows top to bottom, 4-6
    /// columns left to right, 7 the 0-4-8 diagonal, 8 the 2-4-6 diagonal) and credits whichever
    /// player owns that mark.
    /// </summary>
    private void CheckWinners()
    {
        //row

        if (texts[0].text == character && texts[1].text == character && texts[2].text == character)
        {
            StartCoroutine(DrawSlitWin(1));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
            
        }
        else if (texts[3].text == character && texts[4].text == character && texts[5].text == character)
        {
            StartCoroutine(DrawSlitWin(2));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        else if (texts[6].text == character && texts[7].text == character && texts[8].text == character)
        {
            StartCoroutine(DrawSlitWin(3));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        //col
        else if (texts[0].text == character && texts[3].text == character && texts[6].text == character)
        {
            StartCoroutine(DrawSlitWin(4));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        else if (texts[1].text == character && texts[4].text == character && texts[7].text == character)
        {
            StartCoroutine(DrawSlitWin(5));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        else if (texts[2].text == character && texts[5].text == character && texts[8].text == character)
        {
            StartCoroutine(DrawSlitWin(6));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        //diagonal 
        else if (texts[0].text == character && texts[4].text == character && texts[8].text == character)
        {
            StartCoroutine(DrawSlitWin(7));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        else if (texts[2].text == character && texts[4].text == character && texts[6].text == character)
        {
            StartCoroutine(DrawSlitWin(8));
            if (playerOneChar == character)
            {
                PlayerOneWon();
            }
            else if (playerTwoChar == character)
            {
                PlayerTwoWon();
            }
        }
        else if(counter == 9)
        {
            textWinners.text = "Draw";
            whoIsWon = "Draw";
            endOfGame = true;
            // A draw skips DrawSlitWin, so the round panel appears after 0.5 s instead of the 0.7
            // s a win takes.
            StartCoroutine(NextRound());
        }
    }
    /// <summary>
    /// Records a round win for player one, raises the score and rewrites the score label. In Arabic
    /// the number goes before the label text.
    /// </summary>
    private void PlayerOneWon()
    {
        whoIsWon = "player1";
        playerOneScore++;
        //current score
        if (LanguagesManagerTwoPlayer.instance.LanguageNumberPro == 0)
        {
            textplayerOneScore.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
            textplayerOneScore.text = "Score = " + playerOneScore.ToString();
        }
        else
        {
            textplayerOneScore.font = LanguagesManagerTwoPlayer.instance.FontArabic;
            textplayerOneScore.text = playerOneScore.ToString() + ArabicSupport.ArabicFixer.Fix("النقاط = ");
        }

        // Setting endOfGame here is what makes ClickOnButton skip the turn switch and lock the
        // board.
        endOfGame = true;
    }
    /// <summary>
    /// Same steps as PlayerOneWon, applied to player two's score and label.
    /// </summary>
    private void PlayerTwoWon()
    {
        whoIsWon = "player2";
        playerTwoScore++;
        //current score
        if (LanguagesManagerTwoPlayer.instance.LanguageNumberPro == 0)
        {
            textplayerTwoScore.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
            textplayerTwoScore.text = "Score = " + playerTwoScore.ToString();
        }
        else
        {
            textplayerTwoScore.font = LanguagesManagerTwoPlayer.instance.FontArabic;
            textplayerTwoScore.text = playerTwoScore.ToString() + ArabicSupport.ArabicFixer.Fix("النقاط = ");
        }

        endOfGame = true;
    }
    /// <summary>
    /// Clears the board for the next round: empties the cells, brings the buttons back, and resets
    /// counter, endOfGame and the mark to X. It then lets SwitchPlayers choose the opener, which
    /// also restarts StartGame.
    /// </summary>
    public void PlayAgain()
    {
        counter = 0;
        endOfGame = false;
        character = "X";
        textWinners.text = string.Empty;
        for (int i = 0; i < 9; i++)
        {
            checkButtons[i] = false;
            texts[i].text = string.Empty;
            buttons[i].gameObject.SetActive(true);
            buttons[i].enabled = true;
            sprites[i].sprite = spriteEmpty.sprite;
        }

        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++)
                checkValues[i, j] = string.Empty;

        SwitchPlayers();
    }

    /// <summary>
    /// Picks who opens the next round. The last round's winner opens; after a draw, the player who
    /// did not make the last move opens; with no stored result, whoIsRole keeps the current opener.
    /// </summary>
    private void SwitchPlayers()
    {
        if (whoIsWon == "player1")
        {
            SwitchToPlayerOne();
        }
        else if (whoIsWon == "player2")
        {
            SwitchToPlayerTwo();
        }
        else if (whoIsWon == "Draw")
        {
            // The ninth mark ends a draw without a turn switch, so the flags still point at the
            // player who placed it, who is the round's opener. For example, if player one opened,
            // playerOneRole is true and playerTowRole false, so player two opens next.
            if (!playerOneRole)
            {
                SwitchToPlayerOne();
            }
            else if (!playerTowRole)
            {
                SwitchToPlayerTwo();
            }
            // Cleared so that a later call with no new result falls through to the whoIsRole
            // branch.
            whoIsWon = string.Empty;
        }
        else
        {
            if (whoIsRole)
            {
                SwitchToPlayerOne();
            }
            else
            {
                SwitchToPlayerTwo();
            }
        }
        
    }

    /// <summary>
    /// Gives player one X and the first move, updates the mark icons and turn flags, then shows the
    /// start banner.
    /// </summary>
    private void SwitchToPlayerOne()
    {
        playerOneChar = "X";
        playerTwoChar = "O";
        xoPlayer1.sprite = spriteX.sprite;
        xoPlayer2.sprite = spriteO.sprite;
        playerOneRole = true;
        playerTowRole = false;
        whoIsRole = true;
        if (LanguagesManagerTwoPlayer.instance.LanguageNumberPro == 0)
            StartCoroutine(StartGame("Player 1 First"));
        else
            StartCoroutine(StartGame(ArabicSupport.ArabicFixer.Fix("البداية مع اللاعب الاول")));
    }
    /// <summary>
    /// Mirror of SwitchToPlayerOne, with player two holding X and the first move.
    /// </summary>
    private void SwitchToPlayerTwo()
    {
        playerTwoChar = "X";
        playerOneChar = "O";
        xoPlayer1.sprite = spriteO.sprite;
        xoPlayer2.sprite = spriteX.sprite;
        playerOneRole = false;
        playerTowRole = true;
        whoIsRole = false;
        if (LanguagesManagerTwoPlayer.instance.LanguageNumberPro == 0)
            StartCoroutine(StartGame("Player 2 First"));
        else
            StartCoroutine(StartGame(ArabicSupport.ArabicFixer.Fix("البداية مع اللعب الثاني")));
    }

    /// <summary>
    /// After 0.2 s, plays the line sound, shows the line object for num and moves it to a fixed
    /// local position for that row, column or diagonal. It then starts NextRound.
    /// </summary>
    IEnumerator DrawSlitWin(int num)
    {
        yield return new WaitForSeconds(0.2f);
        AudioManagerTwoPlayer.instance.WinLineDrowAudio();
        switch (num)
        {
            case 1:
                slitWinHorizantol.SetActive(true);
                slitWinHorizantol.transform.localPosition = new Vector3(-0.034f, 1.63f, 0);
                break;
            case 2:
                slitWinHorizantol.SetActive(true);
                slitWinHorizantol.transform.localPosition = new Vector3(-0.100f, 0.250f, 0);
                break;
            case 3:
                slitWinHorizantol.SetActive(true);
                slitWinHorizantol.transform.localPosition = new Vector3(-0.18f, -1.17f, 0);
                break;
            case 4:
                slitWinVertical.SetActive(true);
                slitWinVertical.transform.localPosition = new Vector3(-1.41f, 0.200f, 0);
                break;
            case 5:
                slitWinVertical.SetActive(true);
                slitWinVertical.transform.localPosition = new Vector3(-0.240f, 0.130f, 0);
                break;
            case 6:
                slitWinVertical.SetActive(true);
                slitWinVertical.transform.localPosition = new Vector3(0.890f, 0.130f, 0);
                break;
            case 7:
                slitWinDiagonal_1.SetActive(true);
                slitWinDiagonal_1.transform.localPosition = new Vector3(-0.220f, 0.160f, 0);
                break;
            case 8:
                slitWinDiagonal_2.SetActive(true);
                slitWinDiagonal_2.transform.localPosition = new Vector3(-0.220f, 0.260f, 0);
                break;
        }
        StartCoroutine(NextRound());

    }
    /// <summary>
    /// After 0.5 s, fills the round panel with the round number and result and shows it. It reads
    /// the saved "Language" preference here rather than the language manager.
    /// </summary>
    IEnumerator NextRound()
    {
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            textRoundWin.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
            textRound.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
            textRound.text = "Round " + roundCounter.ToString();

            if (whoIsWon == "player1")
            {   
                textRoundWin.text = "Player 1 Won";
            }
            else if (whoIsWon == "player2")
            {
                textRoundWin.text = "Player 2 Won";
            }
            else if (whoIsWon == "Draw")
            {
                textRoundWin.text = "Draw";
            }

        }
        else
        {
            textRoundWin.font = LanguagesManagerTwoPlayer.instance.FontArabic ;
            textRound.font = LanguagesManagerTwoPlayer.instance.FontArabic;

            textRound.text = roundCounter.ToString() + ArabicSupport.ArabicFixer.Fix("الجولة ");

            if (whoIsWon == "player1")
            {
                textRoundWin.text = ArabicSupport.ArabicFixer.Fix("اللاعب الاول فاز");
            }
            else if (whoIsWon == "player2")
            {
                textRoundWin.text = ArabicSupport.ArabicFixer.Fix("اللاعب الثاني فاز");
            }
            else if (whoIsWon == "Draw")
            {
                textRoundWin.text = ArabicSupport.ArabicFixer.Fix("تعادل");
            }

        }
            panelNextRound.SetActive(true);
        // On the last round the next-round button is hidden, and after 1 s the final result is
        // shown; otherwise roundCounter advances. For example, with round set to 3, rounds 1 and 2
        // step the counter and round 3 ends the match.
        if (roundCounter == round)
        {
            buttonNextRound.gameObject.SetActive(false);
            yield return new WaitForSeconds(1f);
            StartCoroutine(Rounds());
        }
        else
        {
            roundCounter++;
        }

    }
    /// <summary>
    /// Hides the round panel, waits 1 s and compares round wins. Equal totals, including 0-0 after
    /// all draws, show a draw. It then shows the win panel and starts ads.
    /// </summary>
    IEnumerator Rounds()
    {
        panelNextRound.SetActive(false);
        yield return new WaitForSeconds(1f);
        if (playerOneScore > playerTwoScore)
        {
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                textWinners.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
                textWinners.text = "Player 1 Winner";
            }
            else
            {
                textWinners.font = LanguagesManagerTwoPlayer.instance.FontArabic;
                textWinners.text = ArabicSupport.ArabicFixer.Fix("اللاعب الاول فاز");
            }

        }
        else if (playerTwoScore > playerOneScore)
        {
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                textWinners.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
                textWinners.text = "Player 2 Winner";
            }
            else
            {
                textWinners.font = LanguagesManagerTwoPlayer.instance.FontArabic;
                textWinners.text = ArabicSupport.ArabicFixer.Fix("اللاعب الثاني فاز");
            }

        }
        else if(playerOneScore == playerTwoScore)
        {
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                textWinners.font = LanguagesManagerTwoPlayer.instance.FontEnglish;
                textWinners.text = "Draw";
            }
            else
            {
                textWinners.font = LanguagesManagerTwoPlayer.instance.FontArabic;
                textWinners.text = ArabicSupport.ArabicFixer.Fix("تعادل");
            }

        }

        panelWin.SetActive(true);
        ShowAds.instance.StartAdvertisements();

    }
}
