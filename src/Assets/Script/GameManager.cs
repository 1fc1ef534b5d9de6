/*
 * Runs a two-player networked tic-tac-toe match over Photon. Each client keeps its own copy of the
 * board, turn, round and score state, and every move, round change and rematch vote is sent by RPC
 * to all clients so both copies advance in step. A click goes from OnclickButton to ClicksRPC on
 * every client, which marks the cell, runs CheckWinners and, unless the round ended, flips the
 * symbol and the turn. RoundOver either starts a countdown after which the master client
 * broadcasts NextRoundRPC, or, at round 3, calls GameOver, which opens a timed rematch vote
 * resolved by the master through CheckValues. All visible text switches between English and Arabic
 * fonts and strings according to the stored language index.
 */
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// One button per board cell. The buttons, text and sprites arrays share an index per cell, and
    /// CheckWinners reads indices 0 to 8 as a 3x3 board row by row (0, 1, 2 is the top row; 0, 3, 6
    /// is the left column).
    /// </summary>
    [SerializeField] private Button[] buttons;
    /// <summary>
    /// The board state. Each entry holds "X", "O" or empty text, and the win check compares these
    /// strings.
    /// </summary>
    [SerializeField] private Text[] text;
    /// <summary>
    /// The cell images. They are swapped to the sprite held by spriteX, spriteO or spriteEmpty.
    /// </summary>
    [SerializeField] private SpriteRenderer[] sprites;
    [SerializeField] private SpriteRenderer spriteX;
    [SerializeField] private SpriteRenderer spriteO;
    [SerializeField] private SpriteRenderer spriteEmpty;

	/// <summary>
	/// The symbol the next move will place. "X" is always credited to the master side and "O" to
	/// the other client in CheckWinners.
	/// </summary>
	private string character;
    /// <summary>
    /// Whose turn it is. Both clients hold the same pair of flags, and each turn switch sets
    /// exactly one of them to true.
    /// </summary>
    private bool masterRole;
    private bool playerRole;
    [SerializeField] private Text roleText;

    /// <summary>
    /// Moves placed in the current round. It reaches 9 when the board is full, which CheckWinners
    /// treats as a draw when no line matched.
    /// </summary>
    private int counter;
    
    [SerializeField] private Text gameOverText;
    /// <summary>
    /// Set once a round ends, so ClicksRPC stops switching turns until NextRoundRPC or PlayAgain
    /// clears it.
    /// </summary>
    private bool gameOver;

    /// <summary>
    /// Runs from 1 to 3. RoundOver calls GameOver instead of starting the next-round countdown when
    /// this equals 3.
    /// </summary>
    private int round;

    private int masterScore;
    private int playerScore;
    [SerializeField] private Text roundCounterText;
    [SerializeField] private Text masterScoreText;
    [SerializeField] private Text playerScoreText;

    [SerializeField] private GameObject panelRound;
    [SerializeField] private Text roundOverText;
    /// <summary>
    /// Seconds left before the next round. RoundOver sets it to 5 before the countdown starts.
    /// </summary>
    [SerializeField] private int timer;
    [SerializeField] private Text timerText;

    /// <summary>
    /// Seconds left to vote on a rematch. The first game uses the Inspector value; PlayAgain resets
    /// it to 10.
    /// </summary>
    [SerializeField] private int timerPlayAgain;
    [SerializeField] private Text timerPlayAgainText;
    [SerializeField] private Text playAgainText;
    [SerializeField] private Button yesButton;
    [SerializeField] private Button noButton;
    [SerializeField] private Text yesButtonText;
    [SerializeField] private Text noButtonText;

    [SerializeField] private Text textLeaveGame;
    
    /// <summary>
    /// The rematch votes, written on every client by the SetValuePlayAgain RPCs. Only the master's
    /// copies are sent in CheckValues, and a side that never votes stays false.
    /// </summary>
    private bool againForMaster;
    private bool againForPlayer;

    /// <summary>
    /// 0 selects English fonts and strings; any other value selects Arabic.
    /// </summary>
    private int lang;
    private PhotonView photonView;
    [SerializeField] private Text yesButtonLeaveText;
    [SerializeField] private Text noButtonLeaveText;

    /// <summary>
    /// The label of the last result, such as "MasterWin", "PlayerWin" or "Draw". RoundOver uses it
    /// to pick its message, and SwitchPlayerAfterWinRound and PlayAgain use it to pick who moves
    /// first.
    /// </summary>
    private string whoIsWin = string.Empty;

    private void Awake()
    {

        // Cached here so Start and every later RPC call can use it.
        photonView = GetComponent<PhotonView>();

        Application.runInBackground = false;
        // Read once. All later text choices compare this value with 0.
        lang = PlayerPrefs.GetInt("Language");
    }

    void Start ()
    {
        // Charges 2 coins from the locally stored balance each time the match scene starts; for
        // example, 10 becomes 8.
        int coins = PlayerPrefs.GetInt("Coins");
        coins -= 2;
        PlayerPrefs.SetInt("Coins", coins);

        SwitchFont();

        // When the room has fewer than two players, ImLeavingRPC is sent to the other clients. The
        // player count is logged in either case.
        if(PhotonNetwork.room.playerCount < 2)
        {
            photonView.RPC("ImLeavingRPC", PhotonTargets.Others);
            Debug.Log("Player Count In Room : " + PhotonNetwork.room.playerCount);
        }
        else
        {
            Debug.Log("Player Count In Room : " + PhotonNetwork.room.playerCount);
        }
        // Hides the room from lobby listings once the match scene is running.
        PhotonNetwork.room.visible = false;

        // Initial match state: round 1, zero scores, and the master moves first with "X".
        round = 1;

		masterScore = 0;
		playerScore = 0;

        character = "X";
        masterRole = true;
        playerRole = false;

        gameOver = false;
        
		counter = 0;

        againForMaster = false;
        againForPlayer = false;

        // In Arabic the round number comes before the fixed label and the text is right-aligned;
        // English puts the label first and left-aligns it.
        if (lang == 0)
        {
            roundCounterText.font = LanguageNetwork.instance.FontEnglish;
            roundCounterText.alignment = TextAnchor.UpperLeft;
            roundCounterText.text = "round : " + round;
        }
        else
        {
            roundCounterText.font = LanguageNetwork.instance.FontArabic;
            roundCounterText.alignment = TextAnchor.UpperRight;
            roundCounterText.text = round + ArabicFixer.Fix("جولة : ");
        }
        
        whoIsWin = "MasterWin";
        GetScore();
        // Only the master client, which moves first, has its cell buttons enabled here. The other
        // client just gets the "Wait" label, and its buttons keep whatever state the scene gives
        // them.
        if (PhotonNetwork.isMasterClient)
        {
            roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
            for(int i=0; i<buttons.Length; i++)
            {
                buttons[i].interactable = true;
            }   
        }                   
        if (PhotonNetwork.isNonMasterClientInRoom)
        {
            roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
        }
	}

    /// <summary>
    /// Applies the language's font to every static label and sets the fixed texts of the leave
    /// dialog, with Arabic strings passed through ArabicFixer.Fix.
    /// </summary>
    private void SwitchFont()
    {
        if (lang == 0)
        {
            textLeaveGame.font = LanguageNetwork.instance.FontEnglish;
            textLeaveGame.text = "do you really want to leave ?";
            roleText.font = LanguageNetwork.instance.FontEnglish;
            gameOverText.font = LanguageNetwork.instance.FontEnglish;
            roundOverText.font = LanguageNetwork.instance.FontEnglish;
            timerText.font = LanguageNetwork.instance.FontEnglish;
            timerPlayAgainText.font = LanguageNetwork.instance.FontEnglish;
            playAgainText.font = LanguageNetwork.instance.FontEnglish;
            yesButtonText.font = LanguageNetwork.instance.FontEnglish;
            noButtonText.font = LanguageNetwork.instance.FontEnglish;
            textLeaveGame.font = LanguageNetwork.instance.FontEnglish;
            yesButtonLeaveText.font = LanguageNetwork.instance.FontEnglish;
            noButtonLeaveText.font = LanguageNetwork.instance.FontEnglish;

            yesButtonLeaveText.text = "Yes";
            noButtonLeaveText.text = "No";
        }
        else
        {
            textLeaveGame.font = LanguageNetwork.instance.FontArabic;
            textLeaveGame.text = ArabicFixer.Fix("هلا تريد الخروج من اللعبة ؟");
            roleText.font = LanguageNetwork.instance.FontArabic;
            gameOverText.font = LanguageNetwork.instance.FontArabic;
            roundOverText.font = LanguageNetwork.instance.FontArabic;
            timerText.font = LanguageNetwork.instance.FontArabic;
            timerPlayAgainText.font = LanguageNetwork.instance.FontArabic;
            playAgainText.font = LanguageNetwork.instance.FontArabic;
            yesButtonText.font = LanguageNetwork.instance.FontArabic;
            noButtonText.font = LanguageNetwork.instance.FontArabic;
            textLeaveGame.font = LanguageNetwork.instance.FontArabic;
            yesButtonLeaveText.font = LanguageNetwork.instance.FontArabic;
            noButtonLeaveText.font = LanguageNetwork.instance.FontArabic;

            yesButtonLeaveText.text = ArabicFixer.Fix("نعم");
            noButtonLeaveText.text = ArabicFixer.Fix("لا");
        }
    }

    void OnApplicationFocus(bool f)
    {
        Debug.Log("OnApplicationFocus");
        Debug.Log(f);
    }

    /// <summary>
    /// Pausing the app (for example, moving it to the background) runs LeaveGame, which also makes
    /// the other client leave through ImLeavingRPC.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("OnApplicationPause");
        Debug.Log(pauseStatus);
        if (pauseStatus)
        {
            LeaveGame();
        }
        Debug.Log(".............");
    }


    /// <summary>
    /// Quitting takes the same path as pausing, so the other client is told to leave.
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");
        LeaveGame();
    }

    /// <summary>
    /// Sends ImLeavingRPC before leaving, while this client is still in the room and can reach the
    /// other one. OnLeftRoom then loads the menu scene.
    /// </summary>
    public void LeaveGame()
    {
        photonView.RPC("ImLeavingRPC", PhotonTargets.Others);
        PhotonNetwork.LeaveRoom();
    }

    /// <summary>
    /// Runs on the client being left. It records "Leave" = "yes" in PlayerPrefs, where later scenes
    /// can read it, then leaves too, which triggers OnLeftRoom.
    /// </summary>
    [PunRPC]
    void ImLeavingRPC()
    {
        PlayerPrefs.SetString("Leave", "yes");
        PhotonNetwork.LeaveRoom();
    }

    /// <summary>
    /// Leaves without notifying the other client. OnLeftRoom then loads the menu scene.
    /// </summary>
    public void LeaveNow()
    {
        PhotonNetwork.LeaveRoom();
    }


    /// <summary>
    /// Called by a cell button with that cell's index. It changes no local state itself; the RPC
    /// targets All, sender included, so both clients apply the move in ClicksRPC.
    /// </summary>
    public void OnclickButton(int index)
    {
        Debug.Log(counter);
        photonView.RPC("ClicksRPC", PhotonTargets.All, index);
    }

    /// <summary>
    /// Applies one move on every client. The counter is incremented before CheckWinners so the
    /// ninth move sees 9. CheckWinners runs before SwitchCharacter so that, after a win, character
    /// still holds the winner's symbol, which RoundOver reads. Example: the master clicks cell 4
    /// with "X"; counter goes 0 to 1, text[4] becomes "X", no line matches, so the symbol becomes
    /// "O", the turn passes to the other client, and only that client's buttons become
    /// interactable.
    /// </summary>
    [PunRPC]
    void ClicksRPC(int index)
    {
        counter++;

        // Hiding the button makes the cell unselectable for the rest of the round. EnableButtons
        // only changes interactable, so it does not bring the button back.
        buttons[index].gameObject.SetActive(false);

        text[index].text = character;

        if (character == "X")
        {
            sprites[index].sprite = spriteX.sprite;
        } else
        {
            sprites[index].sprite = spriteO.sprite;
        }
        

        CheckWinners();

        if (gameOver == false)
        {
            SwitchCharacter();
            SwitchPlayer();
            EnableButtons();
        }
    }


    /// <summary>
    /// Toggles between "X" and "O". Any value other than "X" becomes "X".
    /// </summary>
    private void SwitchCharacter()
    {
        Debug.Log("SwitchCharacter");
        if (character == "X")
        {
            character = "O";
        }
        else
        {
            character = "X";
        }
        Debug.Log("SwitchCharacter : " + character);
    }

    /// <summary>
    /// Flips the two role flags, then sets this client's label: the master shows "Play" when
    /// masterRole is true, and the non-master shows "Play" when playerRole is true, so the two
    /// clients always show opposite labels.
    /// </summary>
    private void SwitchPlayer()
    {
        Debug.Log("SwitchPlayer");
        if (masterRole == true)
        {
            masterRole = false;
            playerRole = true;
        }
        else if (playerRole == true)
        {
            playerRole = false;
            masterRole = true;
        }

        if (masterRole)
        {
            if (PhotonNetwork.isMasterClient)
            {
                roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
            }               
            if (PhotonNetwork.isNonMasterClientInRoom)
            {
                roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
            }                
        }
        else if(playerRole)
        {
            if (PhotonNetwork.isMasterClient)
            {
                roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
            }              
            if (PhotonNetwork.isNonMasterClientInRoom)
            {
                roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
            }                
        }
        
    }

    /// <summary>
    /// Makes every cell button interactable only on the client whose turn it is and disables them
    /// on the other. Cells already played stay hidden regardless.
    /// </summary>
    private void EnableButtons()
    {
        Debug.Log("TurnOnButtons");
        Debug.Log("Master Role : " + masterRole);
        Debug.Log("Player Role : " + playerRole);

        if (PhotonNetwork.isMasterClient)
        {
            if(masterRole == true)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = true;
                }
            }
            else
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = false;
                }
            }
        }


        if (PhotonNetwork.isNonMasterClientInRoom)
        {
            if(playerRole == true)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = true;
                }
            }
            else
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = false;
                }
            }           
        }

    }

    /// <summary>
    /// Checks the 8 lines of the row-major board (3 rows, 3 columns, 2 diagonals), but only for the
    /// symbol just placed, since only that symbol can have completed a line on this move. Empty
    /// cells never equal "X" or "O". The first matching line credits one point: "X" to the master,
    /// "O" to the other side. Example: "O" on cells 2, 4 and 6 sets "PlayerWin" and raises
    /// playerScore by 1.
    /// </summary>
    private void CheckWinners()
    {
        if (text[0].text == character && text[1].text == character && text[2].text == character)
        {
            if(character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }      
            RoundOver();            
        }
       
        else if (text[3].text == character && text[4].text == character && text[5].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();            
        }
       
        else if (text[6].text == character && text[7].text == character && text[8].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();
        }
        
        else if (text[0].text == character && text[3].text == character && text[6].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();
        }
        
        else if (text[1].text == character && text[4].text == character && text[7].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();
        }
        
        else if (text[2].text == character && text[5].text == character && text[8].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();
        }
        
        else if (text[0].text == character && text[4].text == character && text[8].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();
        }
        
        else if (text[2].text == character && text[4].text == character && text[6].text == character)
        {
            if (character == "X")
            {
                whoIsWin = "MasterWin";
                masterScore += 1;
            }
            else
            {
                whoIsWin = "PlayerWin";
                playerScore += 1;
            }
            RoundOver();
        }
        
        else if (counter == 9)
        {
            whoIsWin = "Draw";
            RoundOver();
        }
    }

    /// <summary>
    /// Refreshes both score labels with the same numbers on each client, but labels from that
    /// client's own view: the master sees masterScore as "my score", and the non-master sees
    /// playerScore as "my score". In Arabic the number is placed before the label.
    /// </summary>
    private void GetScore()
    {
		if (PhotonNetwork.isMasterClient) 
		{
            masterScoreText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
            playerScoreText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;

            masterScoreText.alignment = (lang == 0) ? TextAnchor.UpperLeft : TextAnchor.UpperRight;
            playerScoreText.alignment = (lang == 0) ? TextAnchor.UpperLeft : TextAnchor.UpperRight;
            if (lang == 0)
            {
                masterScoreText.text = "my score : " + masterScore;
                playerScoreText.text = "player score : " + playerScore;
            }
            else
            {
                masterScoreText.text = ArabicFixer.Fix(masterScore.ToString()) + ArabicFixer.Fix("انا : ");
                playerScoreText.text = ArabicFixer.Fix(playerScore.ToString()) + ArabicFixer.Fix("اللاعب : ");
            }


        }
		
		if (PhotonNetwork.isNonMasterClientInRoom) 
		{
            masterScoreText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
            playerScoreText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;

            masterScoreText.alignment = (lang == 0) ? TextAnchor.UpperLeft : TextAnchor.UpperRight;
            playerScoreText.alignment = (lang == 0) ? TextAnchor.UpperLeft : TextAnchor.UpperRight;
            if (lang == 0)
            {
                masterScoreText.text = "player score : " + masterScore;
                playerScoreText.text = "my score : " + playerScore;
            }
            else
            {
                masterScoreText.text = ArabicFixer.Fix(masterScore.ToString()) + ArabicFixer.Fix("اللاعب : ");
                playerScoreText.text = ArabicFixer.Fix(playerScore.ToString()) + ArabicFixer.Fix("انا : ");
            }

        }
	}

    /// <summary>
    /// Runs on both clients from ClicksRPC once a round ends. It refreshes the scores, swaps the
    /// turn label for the result text, disables every cell, and shows the round panel.
    /// </summary>
    private void RoundOver()
    {
        Debug.Log("RoundOver");
        GetScore();
        roleText.gameObject.SetActive(false);
        roundOverText.gameObject.SetActive(true);
        gameOver = true;

        switch (whoIsWin)
        {
            case "MasterWin":

                // character still holds the winning symbol here, so the same win is reported as a
                // win on one client and a loss on the other.
                if (character == "X")
                {
                    Debug.Log("X");
                    if (PhotonNetwork.isMasterClient)
                    {
                        roundOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
                        roundOverText.text = (lang == 0) ? "you win this round" : ArabicFixer.Fix("لقد فزت في هذه الجولة");
                    }                    
                    if (PhotonNetwork.isNonMasterClientInRoom)
                    {
                        roundOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
                        roundOverText.text = (lang == 0) ? "you lose this round" : ArabicFixer.Fix("لقد خسرت هذه الجولة");
                    }        
                    
                }

                break;

            case "PlayerWin":
                if (character == "O")
                {
                    Debug.Log("O");                 
                    if (PhotonNetwork.isMasterClient)
                    {
                        roundOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
                        roundOverText.text = (lang == 0) ? "you lose this round" : ArabicFixer.Fix("لقد خسرت هذه الجولة");
                    }                   
                    if (PhotonNetwork.isNonMasterClientInRoom)
                    {
                        roundOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
                        roundOverText.text = (lang == 0) ? "you win this round" : ArabicFixer.Fix("لقد فزت في هذه الجولة");
                    }                      
                  
                }
                break;

            case "Draw":
                roundOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
                roundOverText.text = (lang == 0) ? "draw" : ArabicFixer.Fix("تعادلت");
                
                break;
        }

        for (int i=0; i<buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
        panelRound.SetActive(true);
        Debug.Log("WhoIsWin : " + whoIsWin);
        // At round 3 the match ends in GameOver; otherwise a countdown ticks every second,
        // starting one second from now.
        if(round == 3)
        {
            GameOver();
        }
        else
        {
            // With 5, the ticks show 4, 3, 2, 1 and 0, and the sixth tick reaches -1 and ends the
            // countdown, about six seconds after the round ends.
            timer = 5;
            timerText.text = string.Empty;
            timerText.gameObject.SetActive(true);
            InvokeRepeating("StartTimerForNextRound", 1.0f, 1.0f);             
        }
    }


    /// <summary>
    /// Each client runs its own copy of this countdown. Only the master calls NextRound, because
    /// NextRoundRPC targets All; if both clients sent it, each would run it twice and round would
    /// advance by 2.
    /// </summary>
    void StartTimerForNextRound()
    {
        timer--;
        if (timer >= 0)
        {
            if (PhotonNetwork.isMasterClient || PhotonNetwork.isNonMasterClientInRoom)
            {
                timerText.gameObject.SetActive(true);
                if (lang == 0)
                {
                    timerText.font = LanguageNetwork.instance.FontEnglish;
                    timerText.text = "next round will start after : " + timer.ToString();
                }
                else
                {
                    timerText.font = LanguageNetwork.instance.FontArabic;
                    timerText.text = timer.ToString() + (ArabicFixer.Fix("استنا شوي للجولة الجاي بعد : "));
                }
            }            
        }

        if (timer < 0)
        {
            if (PhotonNetwork.isMasterClient || PhotonNetwork.isNonMasterClientInRoom)
            {
                timerText.gameObject.SetActive(false);
            }
            CancelInvoke("StartTimerForNextRound");
            if (PhotonNetwork.isMasterClient)
            {
                NextRound();
            }
            Debug.Log("Timer End");
        }   
    }


    /// <summary>
    /// Compares the match totals and shows the result from this client's side. Drawn rounds score
    /// nothing, so totals can tie; for example, 1 to 1 with one draw shows "draw". It also stores
    /// the outcome in whoIsWin for PlayAgain, shows the rematch prompt with yes and no buttons, and
    /// starts the vote countdown.
    /// </summary>
    void GameOver()
    {
        Debug.Log("GameOver");
        gameOver = true;

		if (PhotonNetwork.isMasterClient) 
		{
            gameOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;

            roundOverText.gameObject.SetActive(false);

            if (masterScore > playerScore)
            {
                gameOverText.text = (lang == 0) ? "you win" : ArabicFixer.Fix("انتهت اللعبة لقد فزت");
                whoIsWin = "MasterWin";
            }
            else if (playerScore > masterScore)
            {
                gameOverText.text = (lang == 0) ? "game over, you lose" : ArabicFixer.Fix("انتهت اللعبة لقد خسرت");
                whoIsWin = "PLayerWin";
            }
            else if (masterScore == playerScore)
            {
                gameOverText.text = (lang == 0) ? "game over, draw" : ArabicFixer.Fix("انتهت اللعبة لقد تعادلت");
                whoIsWin = "Draw";
            }
        }

		
		if (PhotonNetwork.isNonMasterClientInRoom) 
		{
            gameOverText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;

            roundOverText.gameObject.SetActive(false);
            if (playerScore > masterScore)
            {
                gameOverText.text = (lang == 0) ? "you win" : ArabicFixer.Fix("انتهت اللعبة لقد فزت");
                whoIsWin = "PlayerWin";
            }
            else if (masterScore > playerScore)
            {
                gameOverText.text = (lang == 0) ? "game over, you lose" : ArabicFixer.Fix("انتهت اللعبة لقد خسرت");
                whoIsWin = "MasterWin";
            }
            else if (masterScore == playerScore)
            {
                gameOverText.text = (lang == 0) ? "game over, draw" : ArabicFixer.Fix("انتهت اللعبة لقد تعادلت");
                whoIsWin = "Draw";
            }
        }

        gameOverText.gameObject.SetActive(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].interactable = false;
        }
        playAgainText.text = (lang == 0) ? "Do you play again??" : ArabicFixer.Fix("بدك تلعب كمان مرة ؟؟");
        playAgainText.gameObject.SetActive(true);
        yesButtonText.text = (lang == 0) ? "yes" : ArabicFixer.Fix("اه");
        yesButton.gameObject.SetActive(true);
        noButtonText.text = (lang == 0) ? "no" : ArabicFixer.Fix("لا");
        noButton.gameObject.SetActive(true);
        InvokeRepeating("StartTimerForPlayAgain", 1.0f, 1.0f);
    }


    /// <summary>
    /// Per-client rematch countdown; with 10 it shows 9 down to 0 and ends on the eleventh tick. At
    /// the end, only the master sends its copies of both votes, so both clients decide from the
    /// same pair of values.
    /// </summary>
    void StartTimerForPlayAgain()
    {
        timerPlayAgain--;
        if (timerPlayAgain >= 0)
        {
            timerPlayAgainText.font = (lang == 0) ? LanguageNetwork.instance.FontEnglish : LanguageNetwork.instance.FontArabic;
            timerPlayAgainText.gameObject.SetActive(true);
            if(lang == 0)
            {
                timerPlayAgainText.text = "Player wait ( " + timerPlayAgain.ToString() + " ) ";
            }
            else
            {
                timerPlayAgainText.text = ArabicFixer.Fix(" ( " + timerPlayAgain.ToString() + " ) استنالك شوي");
            }           
        }

        if (timerPlayAgain < 0)
        {
            timerPlayAgainText.gameObject.SetActive(false);
            CancelInvoke("StartTimerForPlayAgain");
            if (PhotonNetwork.isMasterClient)
            {
                photonView.RPC("CheckValues", PhotonTargets.All, againForMaster, againForPlayer);
            }
            Debug.Log("Timer End");
        }
    }

    /// <summary>
    /// Runs on every client with the master's vote values. A rematch needs both to be true;
    /// otherwise both clients leave the room and load "MainNetwork". The end-of-game UI is hidden
    /// in both cases.
    /// </summary>
    [PunRPC]
    void CheckValues(bool master, bool player)
    {
        Debug.Log("PlayAgain");
        Debug.Log("master : " + master);
        Debug.Log("player : " + player);
        Debug.Log("agMaster : " + againForMaster);
        Debug.Log("agPlayer : " + againForPlayer);
        if (master == true && player == true)
        {
            Debug.Log("master : " + master + " player : " + player);
            PlayAgain();
        }
        else
        {
            Debug.Log("master : " + master + " player : " + player);
            PhotonNetwork.LeaveRoom();
            PhotonNetwork.LoadLevel("MainNetwork");
        }
        gameOverText.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        yesButton.gameObject.SetActive(false);
        playAgainText.gameObject.SetActive(false);
        panelRound.SetActive(false);
    }

    /// <summary>
    /// Called with "yes" or "no" from the rematch buttons; any other string sends no vote. The vote
    /// goes to All so both clients' flags agree, and the buttons are hidden so each side votes
    /// once.
    /// </summary>
    public void OnClickPlayAgainButton(string str)
    {
        Debug.Log("OnClickPlayAgainButton");
        switch (str)
        {
            case "yes":
                if (PhotonNetwork.isMasterClient)
                {
                    photonView.RPC("SetValuePlayAgainForMaster", PhotonTargets.All, true);
                    yesButton.gameObject.SetActive(false);
                    noButton.gameObject.SetActive(false);
                }               
                if (PhotonNetwork.isNonMasterClientInRoom)
                {
                    photonView.RPC("SetValuePlayAgainForPlayer", PhotonTargets.All, true);
                    yesButton.gameObject.SetActive(false);
                    noButton.gameObject.SetActive(false);
                }                                  
                break;
            case "no":
                if (PhotonNetwork.isMasterClient)
                {
                    photonView.RPC("SetValuePlayAgainForMaster", PhotonTargets.All, false);
                    yesButton.gameObject.SetActive(false);
                    noButton.gameObject.SetActive(false);
                }              
                if (PhotonNetwork.isNonMasterClientInRoom)
                {
                    photonView.RPC("SetValuePlayAgainForPlayer", PhotonTargets.All, false);
                    yesButton.gameObject.SetActive(false);
                    noButton.gameObject.SetActive(false);
                }                                
                break;
        }
        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("maserAgain : " + againForMaster);
        }                
        if (PhotonNetwork.isNonMasterClientInRoom)
        {
            Debug.Log("playerAgain : " + againForPlayer);
        }               
    }

    /// <summary>
    /// Stores the master's rematch vote on the client that receives it.
    /// </summary>
    [PunRPC]
    void SetValuePlayAgainForMaster(bool value)
    {
        againForMaster = value;
    }

    /// <summary>
    /// Stores the other client's rematch vote on the client that receives it.
    /// </summary>
    [PunRPC]
    void SetValuePlayAgainForPlayer(bool value)
    {
        againForPlayer = value;
    }


    /// <summary>
    /// Chooses who starts the new match from the final scores, which is why the scores are read
    /// before being zeroed. A higher master score gives the master "X" and the first move; a higher
    /// player score gives the other client "O" and the first move; a tie toggles the current roles
    /// through SwitchPlayerAfterDraw. Example: 2 to 1 for the master sets "MasterWin", and the
    /// master gets "Play".
    /// </summary>
    private void PlayAgain()
    {
        Debug.Log("PlayAgain");
        Debug.Log("Who was Win : " + whoIsWin);
        if (masterScore > playerScore)
        {
            whoIsWin = "MasterWin";
            SwitchPlayerAfterWinRound();
        }
        else if (playerScore > masterScore)
        {
            whoIsWin = "PlayerWin";
            SwitchPlayerAfterWinRound();
        }
        else if (masterScore == playerScore)
        {
            whoIsWin = "Draw";
            SwitchPlayerAfterDraw();
        }

        Debug.Log("Who is Win : " + whoIsWin);

        round = 1;

        masterScore = 0;
        playerScore = 0;

        gameOver = false;

        counter = 0;

        // Resets both countdowns for the next match, including the rematch timer that GameOver
        // left below zero.
        timer = 5;
        timerPlayAgain = 10;

        againForMaster = false;
        againForPlayer = false;

        // Loops over text.Length and uses the same index into sprites and buttons, so those arrays
        // must be at least as long.
        for (int i = 0; i < text.Length; i++)
        {
            sprites[i].sprite = spriteEmpty.sprite;
            text[i].text = string.Empty;

            buttons[i].gameObject.SetActive(true);
        }

        roundCounterText.text = (lang == 0) ? "round : " + round : round + ArabicFixer.Fix("جولة : ");
        GetScore();
    }


    /// <summary>
    /// Called only by the master when its countdown ends. Broadcasting makes both clients start the
    /// next round together.
    /// </summary>
    public void NextRound()
    {
        Debug.Log("OnClickNextRoundButton");
        photonView.RPC("NextRoundRPC", PhotonTargets.All);
    }

    /// <summary>
    /// Runs on both clients. It advances the round label, clears the board and move count, hands
    /// the first move to the previous round's winner through SwitchPlayerAfterWinRound, and closes
    /// the round panel.
    /// </summary>
    [PunRPC]
    void NextRoundRPC()
    {
        roundOverText.gameObject.SetActive(true);
        Debug.Log("NextRound RPC");
        round += 1;

        if(lang == 0)
        {
            roundCounterText.font = LanguageNetwork.instance.FontEnglish;
            roundCounterText.alignment = TextAnchor.UpperLeft;
            roundCounterText.text = "round : " + round;
        }
        else
        {
            roundCounterText.font = LanguageNetwork.instance.FontArabic;
            roundCounterText.alignment = TextAnchor.UpperRight;
            roundCounterText.text = round + ArabicFixer.Fix("جولة : ");
        }
        
        gameOver = false;

        counter = 0;

        timer = 5;
        timerText.text = string.Empty;

        for (int i = 0; i < text.Length; i++)
        {
            sprites[i].sprite = spriteEmpty.sprite;
            text[i].text = string.Empty;

            buttons[i].gameObject.SetActive(true);
        }

        SwitchPlayerAfterWinRound();

        panelRound.SetActive(false);    
    }


    /// <summary>
    /// Gives the first move of the new round to the round's winner. "MasterWin" sets "X" and the
    /// master's turn; "PlayerWin" sets "O" and the other client's turn. Both clients set the same
    /// flags and symbol but opposite labels and button states. A value matching no case changes no
    /// roles and only re-shows the label.
    /// </summary>
    void SwitchPlayerAfterWinRound()
    {
        Debug.Log("SwitchPlayerAfterRound");
        Debug.Log("WhoIsWin : " + whoIsWin);
        switch (whoIsWin)
        {
            case "MasterWin":
                if (PhotonNetwork.isMasterClient)
                {
                    masterRole = true;
                    playerRole = false;
                    character = "X";
                    roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].interactable = true;
                    }
                }           
                if (PhotonNetwork.isNonMasterClientInRoom)
                {
                    masterRole = true;
                    playerRole = false;
                    character = "X";
                    roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].interactable = false;
                    }
                }            
                break;

            case "PlayerWin":
                if (PhotonNetwork.isMasterClient)
                {
                    masterRole = false;
                    playerRole = true;
                    character = "O";
                    roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].interactable = false;
                    }
                }              
                if (PhotonNetwork.isNonMasterClientInRoom)
                {
                    masterRole = false;
                    playerRole = true;
                    character = "O";
                    roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].interactable = true;
                    }
                }
                break;

            case "Draw":
                if (PhotonNetwork.isMasterClient) 
				{
                    SwitchPlayerAfterDraw();   
                    Debug.Log("case Draw : " + masterRole + playerRole);
                }			                
				if (PhotonNetwork.isNonMasterClientInRoom) 
				{
                    SwitchPlayerAfterDraw();
                    Debug.Log("case Draw : " + masterRole + playerRole);
                }			
				
                break;

        }

        Debug.Log("Character : " + character);
        Debug.Log("WhoIsWin : " + whoIsWin);
        Debug.Log("playerRole : " + playerRole);
        Debug.Log("masterRole : " + masterRole);

        roleText.gameObject.SetActive(true);
    }


    /// <summary>
    /// Toggles who starts. After a drawn round, no turn switch follows the ninth move, and the side
    /// that started made moves 1, 3, 5, 7 and 9, so the roles still mark the starter and this
    /// passes the first move to the other side. Example: the master started with "X"; both clients
    /// now set playerRole with "O", the non-master shows "Play", and the master shows "Wait".
    /// </summary>
    void SwitchPlayerAfterDraw()
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (masterRole == true)
            {
                masterRole = false;
                playerRole = true;
                character = "O";
                roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = false;
                }
            }
            else
            {
                masterRole = true;
                playerRole = false;
                character = "X";
                roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = true;
                }
            }
        }
        if (PhotonNetwork.isNonMasterClientInRoom)
        {
            if (playerRole == true)
            {
                masterRole = true;
                playerRole = false;
                character = "X";
                roleText.text = (lang == 0) ? "Wait" : ArabicFixer.Fix("استنا");
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = false;
                }
            }
            else
            {
                masterRole = false;
                playerRole = true;
                character = "O";
                roleText.text = (lang == 0) ? "Play" : ArabicFixer.Fix("دورك");
                for (int i = 0; i < buttons.Length; i++)
                {
                    buttons[i].interactable = true;
                }
            }
        }
        roleText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Photon callback after this client leaves the room. Every leave path returns to the
    /// "MainNetwork" scene through here.
    /// </summary>
    void OnLeftRoom()
    {
        PhotonNetwork.LoadLevel("MainNetwork");
    }
}
