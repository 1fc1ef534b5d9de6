/*
 * Keeps the chat on/off setting. Start loads the Chat preference, defaulting to 1 (on), shows the
 * matching sprite and picks the font for the confirmation text from LanguageNetwork. ChatOnOff
 * flips and saves the value. EnableDisableTextChat only writes a confirmation question about the
 * opposite state, and ChatPro exposes the current value to other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;


public class SettingsNetwork : MonoBehaviour
{
    public static SettingsNetwork instance;
    /// <summary>
    /// 1 means chat is on and 0 means off; only Start and ChatOnOff assign it.
    /// </summary>
    private int chat;
    #region
    [SerializeField]
    private Image chatOffImage;
    [SerializeField]
    private Sprite chatOff;
    [SerializeField]
    private Sprite chatOn;
    [SerializeField]
    private Text disableChatText;
    #endregion

    public int ChatPro { get => chat; }

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
		// A first run stores 1, so chat starts enabled.
		if(!PlayerPrefs.HasKey("Chat"))
        {
            PlayerPrefs.SetInt("Chat", 1);
            chat = PlayerPrefs.GetInt("Chat");

        }
        else
        {
            chat = PlayerPrefs.GetInt("Chat");

        }

		if(chat == 1)
        {
            chatOffImage.sprite = chatOn;
        }
        else
        {
            chatOffImage.sprite = chatOff;
        }

        if(LanguageNetwork.instance.LanguageNumberPro == 0)
        {
            
            disableChatText.font = LanguageNetwork.instance.FontEnglish;
            
        }
        else
        {
            
            disableChatText.font = LanguageNetwork.instance.FontArabic;

        }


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
    /// 0 becomes 1, and any other value, including 1, becomes 0. The sprite and the saved
    /// preference are updated together with the value.
    /// </summary>
    public void ChatOnOff()
    {
        if(chat == 0)
        {
            chat = 1;
            chatOffImage.sprite = chatOn;
            PlayerPrefs.SetInt("Chat", chat);
        }
        else
        {
            chat = 0;
            chatOffImage.sprite = chatOff;
            PlayerPrefs.SetInt("Chat", chat);
        }
    }

    /// <summary>
    /// Asks about disabling when chat is 1 and about enabling otherwise, in the current language;
    /// it does not change chat itself.
    /// </summary>
    public void EnableDisableTextChat()
    {
        int language = Language();
        if (chat == 1)
        {
            if (language == 0)
            {
                disableChatText.text = "Are you sure you want to disable chatting ?";
            }
            else
            {
                disableChatText.text = ArabicFixer.Fix("هل تريد فعلا الغاء المحادثة ؟");
            }
        }
        else
        {
            if (language == 0)
            {
                disableChatText.text = "Are you sure you want to enable chatting?";
            }
            else
            {
                disableChatText.text = ArabicFixer.Fix("هل تريد فعلا تفعيل المحادثة ؟");
            }
        }
    }
}
