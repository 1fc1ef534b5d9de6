/*
 * Drives the Photon lobby connection. Start connects using the version string and animates dots on
 * the connecting label every half second until a connection callback cancels the animation.
 * Reaching the master server or the lobby opens either the nick-name panel or the online panel,
 * depending on whether a real name is saved. A disconnect opens the failure panel, from which
 * RefreshConnection retries. The class also shows a one-time win notice driven by the Leave
 * preference, requires coins before a random match, and returns to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ArabicSupport;

public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Passed to ConnectUsingSettings as the game version; Photon only puts together players who
    /// use the same version string.
    /// </summary>
    private const string version = "S7S v1.0";
    #region
    [SerializeField]
    private GameObject panelConnecting;
    [SerializeField]
    private GameObject panelConnectionFailled;
    [SerializeField]
    private GameObject panelNiclName;
    [SerializeField]
    private GameObject panelOnLine;
    [SerializeField]
    private GameObject panelCreateRoom;
    [SerializeField]
    private Text textInput;
    [SerializeField]
    private InputField userNameInput; //NickName
    [SerializeField]
    private GameObject panelImLeaving;
    [SerializeField]
    private Text imLeavingText;
    [SerializeField]
    private GameObject panelPopUpMessage;
    [SerializeField]
    private Text textMessage;
    #endregion


    /// <summary>
    /// Step of the dot animation; it runs 1 to 4 and is reset to 0 after the fourth call.
    /// </summary>
    private int count = 0;
    [SerializeField]
    private Text connectingText;

    void Awake()
    {
    }


    void Start()
    {
        Debug.Log("Start()");
        PhotonNetwork.ConnectUsingSettings(version);
        InvokeRepeating("Connecting", .5f, .5f);

        // On first run this creates the Leave flag as "no", so the flag always has a stored value.
        if (!PlayerPrefs.HasKey("Leave"))
        {
            PlayerPrefs.SetString("Leave", "no");
        }
        
        // Runs in Start, after every Awake, so LanguageNetwork.instance is already set when the
        // language is read.
        IsPlayerLeftRoom();
        
    }

    /// <summary>
    /// Reduces the language number to 0 for English and 1 for every other value.
    /// </summary>
    int Language()
    {
        if (LanguageNetwork.instance.LanguageNumberPro == 0)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    void IsPlayerLeftRoom()
    {
        int language = Language();
        // A stored "yes" shows the win panel once. The flag is reset to "no" straight away, so
        // loading this scene again does not repeat the notice.
        if(PlayerPrefs.GetString("Leave") == "yes")
        {
            if (language == 0)
            {
                imLeavingText.font = LanguageNetwork.instance.FontEnglish;
                imLeavingText.text = "you win\nthe other player left the game";
            }
            else
            {
                imLeavingText.font = LanguageNetwork.instance.FontArabic;
                imLeavingText.text = ArabicFixer.Fix("لقد فزت\nاللاعب الثاني بدوش يلعب");
            }
            panelImLeaving.SetActive(true);
            PlayerPrefs.SetString("Leave", "no");
        }
    }

    void Connecting()
    {
        count++;
        Debug.Log("Connecting");
        // Trace at 0.5 s intervals: calls 1 to 4 show one to four dots, then count wraps to 0, so
        // the pattern repeats every 2 seconds.
        switch (count)
        {
            case 1:
                connectingText.text = ".";
                break;
            case 2:
                connectingText.text = ". .";
                break;
            case 3:
                connectingText.text = ". . .";
                break;
            case 4:
                connectingText.text = ". . . .";
                break;
        }
        if(count == 4)
        {
            count = 0;
        }
    }

    void OnConnectionFail()
    {
        Debug.Log("OnConnectionFail");
    }

    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.Log("OnFailedToConnectToPhoton");
        Debug.LogError("Cause: " + cause);
    }

    void OnConnectedToPhoton()
    {
        Debug.Log("OnConnectedToPhoton");
    }


    /// <summary>
    /// Stops the dot animation and shows the failure panel; RefreshConnection restarts both the
    /// animation and the connection.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        CancelInvoke("Connecting");
        panelConnectionFailled.SetActive(true);
        Debug.Log("OnDisconnectedFromPhoton");
    }

   

    /// <summary>
    /// OnJoinedLobby repeats these steps, so whichever callback Photon delivers first hides the
    /// connecting panel and opens the next panel. If both run, PlayerPrefsManager simply activates
    /// the same panel again.
    /// </summary>
    void OnConnectedToMaster()
    {
        CancelInvoke("Connecting");
        panelConnecting.SetActive(false);
        PlayerPrefsManager();
        Debug.Log("PhotonNetwork.playerName : " + PhotonNetwork.playerName);
        Debug.Log("OnConnectedToMaster");
    }


    void OnJoinedLobby()
    {
        CancelInvoke("Connecting");
        panelConnecting.SetActive(false);
        PlayerPrefsManager();
        Debug.Log("PhotonNetwork.playerName : " + PhotonNetwork.playerName);
        Debug.Log("OnJoinedLobby");
    }

    /// <summary>
    /// "Input" marks that no name has been chosen. A missing key is set to "Input" and the
    /// nick-name panel opens; any other stored string becomes the Photon player name and the online
    /// panel opens.
    /// </summary>
    void PlayerPrefsManager()
    {
        if (!PlayerPrefs.HasKey("UserName") || PlayerPrefs.GetString("UserName") == "Input")
        {
            panelNiclName.SetActive(true);
            PlayerPrefs.SetString("UserName", "Input");
        }
        else
        {
            panelOnLine.SetActive(true);
            PhotonNetwork.playerName = PlayerPrefs.GetString("UserName");
        }

    }

    void OnLeftLobby()
    {
        Debug.Log("OnLeftLobby");
    }

    /// <summary>
    /// Needs at least 2 coins. PlayerPrefs.GetInt returns 0 for a missing Coins key, so 0 or 1 coin
    /// shows the popup in the current language, and 2 or more loads WaitingRandomRoom.
    /// </summary>
    public void PlayRandom()
    {
      
        if (PlayerPrefs.GetInt("Coins") >= 2)
        {
            PhotonNetwork.LoadLevel("WaitingRandomRoom");
        }
        else
        {
            panelPopUpMessage.SetActive(true);
            if (LanguageNetwork.instance.LanguageNumberPro == 0)
            {
                textMessage.font = LanguageNetwork.instance.FontEnglish;
                textMessage.text = "you dont have enough coins to play\n you must have at least 2 coins";
            }
            else
            {
                textMessage.font = LanguageNetwork.instance.FontArabic;
                textMessage.text = ArabicFixer.Fix("لا يوجد العدد الكافي من القروش\nيجب ان يكون معك على الاقل قرشان");
            }
            Debug.Log(PlayerPrefs.GetInt("Coins"));
        }
        
    }


    /// <summary>
    /// The dot animation restarts before reconnecting, so the label animates while the new attempt
    /// runs.
    /// </summary>
    public void RefreshConnection()
    {
        InvokeRepeating("Connecting", .5f, .5f);
        panelConnectionFailled.SetActive(false);
        PhotonNetwork.ConnectUsingSettings(version);
    }


    /// <summary>
    /// Receives the edited InputField and keeps textInput as the ArabicFixer form of its text.
    /// ApplyUserName saves that fixed form, not the raw input.
    /// </summary>
    public void EnterUserName(InputField input)
    {
        textInput.text = ArabicFixer.Fix(input.text);
    }

    /// <summary>
    /// An empty mirror leaves the name panel open. Otherwise it saves the name, hands it to Photon,
    /// swaps the panels and clears the mirror for the next entry.
    /// </summary>
    public void ApplyUserName()
    {
        if (textInput.text == string.Empty)
        {
            return;
        }
        PlayerPrefs.SetString("UserName", textInput.text);
        PhotonNetwork.playerName = PlayerPrefs.GetString("UserName");
        panelNiclName.SetActive(false);
        panelOnLine.SetActive(true);
        textInput.text = string.Empty;
    }

    

 
    /// <summary>
    /// Disconnects from Photon before loading the Menu scene.
    /// </summary>
    public void BackToMain()
    {
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("Menu");
    }

    

}
