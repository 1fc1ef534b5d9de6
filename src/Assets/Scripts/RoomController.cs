/*
 * Creates and joins named two-player Photon rooms from the online menu. Typed names are mirrored
 * through ArabicFixer into textInputCreateRoom or textInputJoinRoom. The apply methods check the
 * mirrored name against PhotonNetwork.GetRoomList and require at least 2 coins before calling
 * CreateRoom or JoinRoom. While waiting, a panel shows and TimeElapsed animates dots; OnJoinedRoom
 * loads WaitingCreateRoom, and the failure callbacks only close the panel. Messages follow the
 * language held by LanguageNetwork.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;


public class RoomController : MonoBehaviour
{
    public static RoomController instance;
    /// <summary>
    /// Step shared by every wait animation. It is not reset on CancelInvoke, so a later wait
    /// resumes the dot cycle where the last one stopped.
    /// </summary>
    private int count;
    #region
    [SerializeField]
    private GameObject panelWaitingForCreateRoom;
    [SerializeField]
    private Text waitingPlayerText;
    [SerializeField]
    private InputField createGameInput;
    [SerializeField]
    private Toggle isVisibleCheck;
    [SerializeField]
    private Text textInputCreateRoom;
    [SerializeField]
    private Text textInputJoinRoom;
    [SerializeField]
    private InputField joinGameInput;
    [SerializeField]
    private GameObject panelMessageJoinAndCreate;
    [SerializeField]
    private Text messageJoinAndCreateText;
    #endregion



    void Awake()
    {
        // Assigned in Awake so other scripts can reach this component from their Start.
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        // Fonts are set once here, after LanguageNetwork's Awake has loaded the language; a later
        // language toggle does not update these four texts.
        if (LanguageNetwork.instance.LanguageNumberPro == 0)
        {
            waitingPlayerText.font = LanguageNetwork.instance.FontEnglish;
            textInputCreateRoom.font = LanguageNetwork.instance.FontEnglish;
            textInputJoinRoom.font = LanguageNetwork.instance.FontEnglish;
            messageJoinAndCreateText.font = LanguageNetwork.instance.FontEnglish;

        }
        else
        {
            waitingPlayerText.font = LanguageNetwork.instance.FontArabic;
            textInputCreateRoom.font = LanguageNetwork.instance.FontArabic;
            textInputJoinRoom.font = LanguageNetwork.instance.FontArabic;
            messageJoinAndCreateText.font = LanguageNetwork.instance.FontArabic;
        }
  
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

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


    /// <summary>
    /// The room is created under this fixed form, and ApplyJoinRoom compares the same fixed form,
    /// so names typed the same way match.
    /// </summary>
    public void FixInputCreateRoom(InputField input)
    {
        textInputCreateRoom.text = ArabicFixer.Fix(input.text);
    }
         
    public void ApplyCreateRoom()
    {
        int language = Language();
        if(textInputCreateRoom.text == string.Empty)
        {
            return;
        }

        bool nameRoomExist = false;
        // Exact, case-sensitive string comparison against every listed room; a match sets the flag
        // and the loop keeps scanning.
        foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
        {
            
            if (roomInfo.name == textInputCreateRoom.text)
            {
                nameRoomExist = true;
            }
        }
        //////////////////////////////////the Room name already exists
        if (nameRoomExist)
        {
            if(language == 0)
            {
                messageJoinAndCreateText.text = "The gmae name already exists";
            }
            else
            {
                messageJoinAndCreateText.text = ArabicFixer.Fix("اسم اللعبة موجود حاليا");
            }
            panelMessageJoinAndCreate.SetActive(true);
        }
        else
        {
            //////////////////if the player have at least 2 coins he can create a room
            if (PlayerPrefs.GetInt("Coins") >= 2)
            {
                Debug.Log("Create");
            }
            else
            {
                // Fewer than 2 coins, including a missing Coins key read as 0, shows the message
                // and returns before any room is created.
                panelMessageJoinAndCreate.SetActive(true);
                if (LanguageNetwork.instance.LanguageNumberPro == 0)
                {
                    messageJoinAndCreateText.text = "you dont have enough coins to play\n you must have at least 2 coins";
                }
                else
                {
                    messageJoinAndCreateText.text = ArabicFixer.Fix("لا يوجد العدد الكافي من القروش\nيجب ان يكون معك على الاقل قرشان");
                }
                return;
            }


            // With MaxPlayers at 2, a room counts as full once two players are in, which is what
            // ApplyJoinRoom checks. IsVisible comes from the toggle and decides whether the room
            // appears in lobby room lists.
            RoomOptions options = new RoomOptions() { IsVisible = isVisibleCheck.isOn, MaxPlayers = 2 };
            // Success arrives as OnJoinedRoom, because creating a room also joins it; failure
            // arrives as OnPhotonCreateRoomFailed.
            PhotonNetwork.CreateRoom(textInputCreateRoom.text, options, TypedLobby.Default);
            Debug.Log(textInputCreateRoom.text);

            ////////////some clear
            textInputCreateRoom.text = string.Empty;
            // The waiting panel and the dot animation stay until one of those callbacks closes
            // them.
            panelWaitingForCreateRoom.SetActive(true);
            InvokeRepeating("TimeElapsed", .5f, .5f);
        }
    }

    public void FixInputJoinRoom(InputField input)
    {
        textInputJoinRoom.text = ArabicFixer.Fix(input.text);
        Debug.Log(textInputJoinRoom.text);
    }
  
    public void ApplyJoinRoom()
    {
        int language = Language();
        bool gameIsFull = false;
        bool roomnameExist = false;
        if (textInputJoinRoom.text == string.Empty)
        {
            return;
        }
        Debug.Log(textInputJoinRoom.text);
        foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
        {
            
            Debug.Log(roomInfo.name);
            if (roomInfo.name == textInputJoinRoom.text)
            {
                roomnameExist = true;

                // A room is full when playerCount equals maxPlayers; for example, 2 of 2 is full,
                // while a room at 1 of 2 can still be joined.
                if(roomInfo.playerCount == roomInfo.maxPlayers)
                {
                    gameIsFull = true;
                }
            }
        }

        // Cleared before branching so an earlier message does not linger.
        messageJoinAndCreateText.text = string.Empty;

        // Branch order: an existing room with space goes on to the coins check. A missing name
        // reports "not exists" before the full case is tested, which is only reached for an
        // existing, full room.
        if (roomnameExist && !gameIsFull)
        {
            //////////////////if the player have at least 2 coins he can join a room
            if (PlayerPrefs.GetInt("Coins") >= 2)
            {
                Debug.Log("Join");
            }
            else
            {
                panelMessageJoinAndCreate.SetActive(true);
                if (LanguageNetwork.instance.LanguageNumberPro == 0)
                {
                    messageJoinAndCreateText.text = "you dont have enough coins to play\n you must have at least 2 coins";
                }
                else
                {
                    messageJoinAndCreateText.text = ArabicFixer.Fix("لا يوجد العدد الكافي من القروش\nيجب ان يكون معك على الاقل قرشان");
                }
                return;
            }
            
            // Success is reported by OnJoinedRoom and failure by OnPhotonJoinRoomFailed; both
            // close the waiting panel.
            PhotonNetwork.JoinRoom(textInputJoinRoom.text);

            ////////////some clear
            textInputJoinRoom.text = string.Empty;
            panelWaitingForCreateRoom.SetActive(true);
            InvokeRepeating("TimeElapsed", .5f, .5f);
        }
        

        else if (!roomnameExist)
        {
            if(language == 0)
            {
                messageJoinAndCreateText.text = "The game not exists";
            }
            else
            {
                messageJoinAndCreateText.text = ArabicFixer.Fix("اللعبة غير موجودة");
            }
            panelMessageJoinAndCreate.SetActive(true);
            Debug.Log("Room Not Exist");
        }

        else if (gameIsFull)
        {
            if (language == 0)
            {
                messageJoinAndCreateText.text = "Game Full";
            }
            else
            {
                messageJoinAndCreateText.text = ArabicFixer.Fix("اللعبة ممتلئة");
            }
            panelMessageJoinAndCreate.SetActive(true);
            Debug.Log("Room Full");
        }

    }

    /// <summary>
    /// Handles both the create path and the join path; it stops the wait animation before switching
    /// to WaitingCreateRoom.
    /// </summary>
    void OnJoinedRoom()
    {
        Debug.Log("OnJoinedRoom RoomController");
        panelWaitingForCreateRoom.SetActive(false);
        CancelInvoke("TimeElapsed");
        PhotonNetwork.LoadLevel("WaitingCreateRoom");
    }

    /// <summary>
    /// Only hides the wait panel and stops the dots, with no message shown, so the player stays on
    /// the menu and can try again.
    /// </summary>
    void OnPhotonCreateRoomFailed()
    {
        panelWaitingForCreateRoom.SetActive(false);
        CancelInvoke("TimeElapsed");
    }

    void OnPhotonJoinRoomFailed()
    {
        panelWaitingForCreateRoom.SetActive(false);
        CancelInvoke("TimeElapsed");
    }

    /// <summary>
    /// Logs each listed room name and changes no state.
    /// </summary>
    public void GetRoomNames()
    {
        Debug.Log("GetRoomNames");
        foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
        {
            Debug.Log(roomInfo.name);
        }
    }


    /// <summary>
    /// Same four-step dot cycle as the connecting animation, one step per 0.5 s.
    /// </summary>
    void TimeElapsed()
    {
        count++;
        switch (count)
        {
            case 1:
                    // The null checks skip the write when the Text is unassigned or its object has
                    // been destroyed, both of which Unity's == null reports.
                    if(waitingPlayerText != null)
                {
                    waitingPlayerText.text = ".";
                }
                break;
            case 2:
                if (waitingPlayerText != null)
                {
                    waitingPlayerText.text = ". .";
                }
                break;
            case 3:
                if (waitingPlayerText != null)
                {
                    waitingPlayerText.text = ". . .";
                }
                break;
            case 4:
                if (waitingPlayerText != null)
                {
                    waitingPlayerText.text = ". . . .";
                }
                break;
        }
        if (count == 4)
        {
            count = 0;
        }
    }

 
}
