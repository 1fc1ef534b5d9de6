/*
 * Runs a Photon-networked text chat panel that survives scene loads. Start sets the send button's
 * language from the Language preference and shows or hides the chat button from the Chat
 * preference. The chat button slides the panel with an Animator. Sending a message appends the
 * local line as "You", and an RPC delivers it to every other player, whose ChatMessage appends it
 * with the sender's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatGameManager : MonoBehaviour {
    private const string version = "v0.1";
    public static ChatGameManager ins;
    public Text textChat;
    [SerializeField]
    private Text textInputChat;
    public InputField inputMessage;
    RectTransform rt;
    [SerializeField]
    private Animator anim;
    bool chat;
    [SerializeField]
    private Text sendButtonText;
    [SerializeField]
    private Button chatButton;
    [SerializeField]
    private GameObject panelChat;
    [SerializeField]
    private Text playerSendText;
    /// <summary>
    /// Taken from the same GameObject in Awake, so that GameObject needs a PhotonView for the RPC
    /// in OnButtonSendClick to reach anyone.
    /// </summary>
    PhotonView photonView;
    // Use this for initialization
    private void Awake() {
        DontDestroyOnLoad(gameObject);
        photonView = GetComponent<PhotonView>();
    }
    void Start() {
        // GetInt returns 0 for a missing key, so English is the default; any nonzero value selects
        // the Arabic font and text.
        if (PlayerPrefs.GetInt("Language") == 0) {
            sendButtonText.font = LanguageNetwork.instance.FontEnglish;
            sendButtonText.text = "send";
        } else {
            sendButtonText.font = LanguageNetwork.instance.FontArabic;
            sendButtonText.text = ArabicSupport.ArabicFixer.Fix("ارسل");
        }
        Debug.Log("Start Game Class");
        if (PlayerPrefs.GetInt("Chat") == 1) {
            chatButton.gameObject.SetActive(true);
            playerSendText.gameObject.SetActive(true);
        } else {
            chatButton.gameObject.SetActive(false);
            playerSendText.gameObject.SetActive(false);
        }
    }
    public void OnButtonChatClick() {
        chat = !chat;
        if (chat) {
            anim.Play("Down");
            playerSendText.gameObject.SetActive(false);
            playerSendText.text = string.Empty;
        } else {
            playerSendText.gameObject.SetActive(true);
            anim.Play("UP");
            playerSendText.text = string.Empty;
        }
    }
    /// <summary>
    /// Shapes the raw input for display, and OnButtonSendClick sends this shaped text rather than
    /// inputMessage.text.
    /// </summary>
    public void FixInputChat(InputField input) {
        textInputChat.text = ArabicSupport.ArabicFixer.Fix(input.text);
    }
    /// <summary>
    /// Send message to chat. RPC send to others.
    /// </summary>
    public void OnButtonSendClick() {
        if (textInputChat.text == string.Empty)
            return;
        textChat.text = textChat.text + "\nYou : " + textInputChat.text;
        // PhotonTargets.Others skips the sender, which is why the local line is appended just
        // above.
        photonView.RPC("ChatMessage", PhotonTargets.Others, textInputChat.text, PhotonNetwork.playerName);
        inputMessage.text = string.Empty;
    }
    /// <summary>
    /// RPC Message for chat. Show in textChat.text.  
    /// </summary>
    [PunRPC]
    private void ChatMessage(string message, string playerName) {
        if (PlayerPrefs.GetInt("Language") == 0) {
            // Written into the indicator that OnButtonChatClick hides while the panel is open.
            playerSendText.text = "typing...";
        } else {
            playerSendText.text = ArabicSupport.ArabicFixer.Fix("يكتب...");
        }
        textChat.text = textChat.text + "\n" + playerName + " : " + message;
    }
}
