/*
 * Handles the one-player scene's menus. The player picks the mode, the round count and a mark, and
 * each choice is written straight into GameManagerOnePlayer. Choosing the mark starts the match
 * and decides who moves first. The script also reloads or leaves the scene, blocks a replay
 * without hearts, and on quit may save the current time for the heart timer in LiveManager. Its
 * Start uses the static instances of LiveManager and LanguagesManagerMainMenu, so both must
 * already be set.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using ArabicSupport;
/// <summary>
/// This controll for buttons in scene one player ( account button choose ) .
/// </summary>
public class UIOnePlayerController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach this controller statically.
	/// </summary>
	public static UIOnePlayerController instance;

    [SerializeField]
    private GameObject panelGame, boardXO;
    public GameObject PanelGame { get { return panelGame; } set { panelGame = value; } }

    [SerializeField]
    private GameObject panelMessage;
    [SerializeField]
    private Text textMessage;

    private void Awake()
    {
    	instance = this;
    }
    private void Start()
    {
    	// Stops the activity indicator that UIMainMenu started before loading this scene.
    	Handheld.StopActivityIndicator();
    	LiveManager.instance.CurrentTimePro = System.DateTime.Now;
        if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
        }
        else
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
        }
    }
#region Function Return
    
    private void OnApplicationQuit()
    {
        // Saves the quit time only when LiveManager's TravelTimePro is at least 20 whole minutes;
        // below that, the stored CurrentTime pref keeps its old value.
        if(LiveManager.instance.TravelTimePro.TotalMinutes < 20)
        {
            Debug.Log(LiveManager.instance.TravelTimePro.Minutes + " less the 20 minut");
        }
        else
        {
            LiveManager.instance.CurrentTimePro = System.DateTime.Now;
            PlayerPrefs.SetString("CurrentTime", LiveManager.instance.CurrentTimePro.ToString());
        }
    }
#endregion
    public void ChooseGamePlayMode( string mode)
    {
        GameManagerOnePlayer.instance.GamePlayModePro = mode;
    }
    public void ChooseRound( int r )
    {
        GameManagerOnePlayer.instance.RoundPro = r;
    }
    /// <summary>
    /// X always moves first. Picking X gives the player the first turn; picking anything else makes
    /// the computer X and lets it open. CharacterPro gets X in both branches.
    /// </summary>
    public void ChooseCharacter( string ch )
    {
        GameManagerOnePlayer.instance.PlayerCharPro = ch;
        if(GameManagerOnePlayer.instance.PlayerCharPro == "X")
        {
            GameManagerOnePlayer.instance.ComputerCharPro = "O";
            GameManagerOnePlayer.instance.CharacterPro = GameManagerOnePlayer.instance.PlayerCharPro;
            GameManagerOnePlayer.instance.PlayerRolePro = true;
            GameManagerOnePlayer.instance.ComputerRolePro = false;
            GameManagerOnePlayer.instance.WhoIsRolePro = true;
        }
        else
        {
            GameManagerOnePlayer.instance.ComputerCharPro = "X";
            GameManagerOnePlayer.instance.CharacterPro = GameManagerOnePlayer.instance.ComputerCharPro;
            GameManagerOnePlayer.instance.PlayerRolePro = false;
            GameManagerOnePlayer.instance.ComputerRolePro = true;
            GameManagerOnePlayer.instance.WhoIsRolePro = false;
        }
        NextToPanelGame();
    }
    /// <summary>
    /// Applies the theme, then either locks the board while the computer opens or unlocks it for
    /// the player, and starts the matching GameManagerOnePlayer coroutines.
    /// </summary>
    private void NextToPanelGame()
    {
        Debug.Log("enter NextToPanelGame");
        GameManagerOnePlayer.instance.ApplyTheme();
        if(GameManagerOnePlayer.instance.ComputerCharPro == "X")
        {
            // ButtonsPro needs at least 9 buttons, one per board cell.
            for(int i = 0 ; i < 9 ; i++)
            {
                GameManagerOnePlayer.instance.ButtonsPro[i].interactable = false;
            }
            StartCoroutine(GameManagerOnePlayer.instance.ComputerRole());
            StartCoroutine(GameManagerOnePlayer.instance.PlayBirdAnimationLook());
        }
        else
        {
            for( int i = 0 ; i < 9 ; i++ )
            {
                GameManagerOnePlayer.instance.ButtonsPro[i].interactable = true;
            }
            StartCoroutine(GameManagerOnePlayer.instance.PlayBirdAnimationWait());
            Debug.Log("Call WaitForPlayerPlay function from UiOnePlayerScripts");
            StartCoroutine( GameManagerOnePlayer.instance.WaitForPlayerPlay() );
        }

    }
    public void MainMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Reloads the scene without the heart check that RePlay makes.
    /// </summary>
    public void PlayAgain()
    {   
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Reloads only when at least one heart remains; otherwise shows the no-hearts message in the
    /// current language.
    /// </summary>
    public void RePlay()
    {
        if(ScoreManager.instance.ScoreOfHeartsPro < 1)
        {
            int languageNumber = LanguagesManagerMainMenu.instance.LanguageNumberPro;
            if(languageNumber == 0)
            {
                textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
                textMessage.text = "You don't have enough hearts\nbuy more from shop\n\"Or aheart respawns every 20 minutes\"";
            }
            else
            {
                textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
                textMessage.text = ArabicFixer.Fix("ليس لديك العدد الكافي من القلوب\nاشتري المزيد من المتجر\nاو كل ٢٠ دقيقة تحصل على واحد");
            }
            panelMessage.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
