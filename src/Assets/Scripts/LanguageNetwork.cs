/*
 * Switches the online menu's interface between English (0) and Arabic (1). On Awake it reads the
 * saved "Language" preference, then Transulate sets fonts through SwitchFont and writes each
 * panel's header sprite and label text for that language. ClickOnButtonLanguage flips the number,
 * saves it and reapplies everything. The static instance and its read-only properties let other
 * scripts read the current language and both fonts, which works once this Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguageNetwork : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke last; other scripts read it in their Start, which
    /// Unity runs after the Awake of every active object.
    /// </summary>
    public static LanguageNetwork instance;
    /// <summary>
    /// 0 selects English and 1 Arabic. It starts at 1, so a first run with no saved preference
    /// shows Arabic, which matches the 1 that PalyerPrefsManager stores.
    /// </summary>
    private int languageNumber = 1;
    #region
    /// <summary>
    /// Inspector-assigned references. Transulate or SwitchFont writes to every Text and Image
    /// below, so each one has to be assigned before Awake runs.
    /// </summary>
    [SerializeField]
    private Font fontEnglish;
    [SerializeField]
    private Font fontArabic;
    [SerializeField]
    private Sprite spriteHeaderEnglish;
    [SerializeField]
    private Sprite spriteHeaderArabic;
    /// <summary>
    /// Each panel's header Image receives either spriteHeaderEnglish or spriteHeaderArabic, so the
    /// header graphics change together with the labels.
    /// </summary>
    [SerializeField]
    private Image spriteHeaderPConn;
    [SerializeField]
    private Text connectingText;
    [SerializeField]
    private Image spriteHeaderPNN;
    [SerializeField]
    private Text nickNameText;
    [SerializeField]
    private Text enterYourNameText;
    [SerializeField]
    private Text okButtonNameText;
    [SerializeField]
    private Image spriteHeaderPOL;
    [SerializeField]
    private Text onlineText;
    [SerializeField]
    private Text quickMatchButtonText;
    [SerializeField]
    private Text createGameButtonText;
    [SerializeField]
    private Text joinGameButtonText;
    [SerializeField]
    private Image spriteHeadrePSett;
    [SerializeField]
    private Text settingsText;
    [SerializeField]
    private Text changeUserNameText;
    [SerializeField]
    private Image spriteHeadrePCG;
    [SerializeField]
    private Text createGameText;
    [SerializeField]
    private Text roomVisableText;
    [SerializeField]
    private Text okButtonCreateText;
    [SerializeField]
    private Image spriteHeaderPJG;
    [SerializeField]
    private Text joinGameText;
    [SerializeField]
    private Text okButtonJoinText;
    [SerializeField]
    private Text connectionFailledText;
    [SerializeField]
    private Text yesButtonChatText;
    [SerializeField]
    private Text noButtonChatText;
    #endregion


    /// <summary>
    /// Read-only view of languageNumber; the other scripts treat 0 as English and any other value
    /// as Arabic.
    /// </summary>
    public int LanguageNumberPro { get => languageNumber; }
    /// <summary>
    /// The fonts are exposed so other scripts can give their own message texts the font that
    /// matches the current language.
    /// </summary>
    public Font FontArabic { get => fontArabic; }
    public Font FontEnglish { get => fontEnglish; }

    /// <summary>
    /// The stored preference has to be loaded before Transulate runs; in the other order the screen
    /// would first show the default language instead of the saved one.
    /// </summary>
    void Awake()
    {
        instance = this;

        PalyerPrefsManager();
        Transulate();
    }


    /// <summary>
    /// On first run it stores 1 and leaves languageNumber at its initial 1. Otherwise it copies the
    /// stored value as is, and a value other than 0 or 1 matches no case in Transulate or
    /// SwitchFont, so the scene's authored texts and fonts stay.
    /// </summary>
    void PalyerPrefsManager()
    {
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetInt("Language", 1);
        }
        else
        {
            languageNumber = PlayerPrefs.GetInt("Language");
        }
    }


    /// <summary>
    /// Swaps 0 and 1; for example, 1 becomes 0 and the English labels appear, while any other value
    /// is kept. The value is saved under the shared Language key before reapplying, so
    /// LanguageWaitingRoom and later loads read the same choice.
    /// </summary>
    public void ClickOnButtonLanguage()
    {
        if(languageNumber == 0)
        {
            languageNumber = 1;
        }
        else if(languageNumber == 1)
        {
            languageNumber = 0;
        }

        PlayerPrefs.SetInt("Language", languageNumber);
        Transulate();
    }


    void Transulate()
    {

        // Fonts are switched before the strings are assigned, so every label is drawn in the font
        // that belongs to its language.
        SwitchFont();


        // Each case rewrites every label and header sprite, so toggling back and forth fully
        // replaces the previous language's content.
        switch (languageNumber)
        {
            case 0://English
                spriteHeaderPConn.sprite = spriteHeaderEnglish;
                connectingText.text = "connecting";                

                spriteHeaderPNN.sprite = spriteHeaderEnglish;
                nickNameText.text = "nick name";
                enterYourNameText.text = "enter your nick name";
                okButtonNameText.text = "OK";

                spriteHeaderPOL.sprite = spriteHeaderEnglish;
                onlineText.text = "OnLine";
                quickMatchButtonText.text = "Quick Match";
                createGameButtonText.text = "Create Game";
                joinGameButtonText.text = "Join Game";

                spriteHeadrePSett.sprite = spriteHeaderEnglish;
                settingsText.text = "Settings";
                changeUserNameText.text = "change nick name";

                spriteHeadrePCG.sprite = spriteHeaderEnglish;
                createGameText.text = "create game";
                roomVisableText.text = "room visible";
                okButtonCreateText.text = "OK";

                spriteHeaderPJG.sprite = spriteHeaderEnglish;
                joinGameText.text = "join game";
                okButtonJoinText.text = "OK";

                connectionFailledText.text = "no connection...";

                yesButtonChatText.text = "yes";
                noButtonChatText.text = "no";

                break;
            case 1://Arabic
                // Every Arabic literal is passed through ArabicFixer.Fix before assignment, so the
                // Text component receives the library's display-ready form; the English case
                // assigns its strings directly.
                spriteHeaderPConn.sprite = spriteHeaderArabic;
                connectingText.text = ArabicFixer.Fix("جاري الاتصال");

                spriteHeaderPNN.sprite = spriteHeaderArabic;
                nickNameText.text = ArabicFixer.Fix("الاسم المستعار");
                enterYourNameText.text = ArabicFixer.Fix("ادخل اسمك المستعار");
                okButtonNameText.text = ArabicFixer.Fix("موافق");

                spriteHeaderPOL.sprite = spriteHeaderArabic;
                onlineText.text = ArabicFixer.Fix("اون لاين");
                quickMatchButtonText.text = ArabicFixer.Fix("لعبة سريعة");
                createGameButtonText.text = ArabicFixer.Fix("انشاء لعبة");
                joinGameButtonText.text = ArabicFixer.Fix("انضمام للعبة");

                spriteHeadrePSett.sprite = spriteHeaderArabic;
                settingsText.text = ArabicFixer.Fix("الاعدادت");
                changeUserNameText.text = ArabicFixer.Fix("تغيير اسم المستعار");

                spriteHeadrePCG.sprite = spriteHeaderArabic;
                createGameText.text = ArabicFixer.Fix("انشاء لعبة"); ;
                roomVisableText.text = ArabicFixer.Fix("مرئية للجميع");
                okButtonCreateText.text = ArabicFixer.Fix("موافق");

                spriteHeaderPJG.sprite = spriteHeaderArabic;
                joinGameText.text = ArabicFixer.Fix("انضمام للعبة");
                okButtonJoinText.text = ArabicFixer.Fix("موافق");

                connectionFailledText.text = ArabicFixer.Fix("لا يوجد اتصال...");

                yesButtonChatText.text = ArabicFixer.Fix("نعم");
                noButtonChatText.text = ArabicFixer.Fix("لا");

                break;
        }
    }


    /// <summary>
    /// Sets the font of all eighteen Text fields that Transulate writes; the header Images only
    /// change sprite, so they are not touched here.
    /// </summary>
    void SwitchFont()
    {
        switch (languageNumber)
        {
            case 0://English
                    connectingText.font = fontEnglish;
                    nickNameText.font = fontEnglish;
                    enterYourNameText.font = fontEnglish;
                    okButtonNameText.font = fontEnglish;
                    onlineText.font = fontEnglish;
                    quickMatchButtonText.font = fontEnglish;
                    createGameButtonText.font = fontEnglish;
                    joinGameButtonText.font = fontEnglish;
                    settingsText.font = fontEnglish;
                    changeUserNameText.font = fontEnglish;
                    createGameText.font = fontEnglish;
                    roomVisableText.font = fontEnglish;
                    okButtonCreateText.font = fontEnglish;
                    joinGameText.font = fontEnglish;
                    okButtonJoinText.font = fontEnglish;
                    connectionFailledText.font = fontEnglish;
                    yesButtonChatText.font = fontEnglish;
                    noButtonChatText.font = fontEnglish;
                break;
            case 1://Arabic
                    connectingText.font = fontArabic;
                    nickNameText.font = fontArabic;
                    enterYourNameText.font = fontArabic;
                    okButtonNameText.font = fontArabic;
                    onlineText.font = fontArabic;
                    quickMatchButtonText.font = fontArabic;
                    createGameButtonText.font = fontArabic;
                    joinGameButtonText.font = fontArabic;
                    settingsText.font = fontArabic;
                    changeUserNameText.font = fontArabic;
                    createGameText.font = fontArabic;
                    roomVisableText.font = fontArabic;
                    okButtonCreateText.font = fontArabic;
                    joinGameText.font = fontArabic;
                    okButtonJoinText.font = fontArabic;
                    connectionFailledText.font = fontArabic;
                    yesButtonChatText.font = fontArabic;
                    noButtonChatText.font = fontArabic;
                break;
        }
    }
}
