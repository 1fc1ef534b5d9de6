/*
 * Localizes the main-menu panels between English and Arabic. A language code saved under the
 * PlayerPrefs key "Language" chooses the font, the header sprite and the label strings for every
 * Text and Image wired here. Awake publishes the component through the static instance and loads
 * the code. Start reloads the code and applies it, and ClickOnButtonLanguage flips it, saves it
 * and applies it again. Applying runs SwitchFont and then the string switch in Transulate, and
 * both branch on the same code, so a code other than 0 or 1 leaves every label, font and sprite as
 * the scene has it.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguagesManagerMainMenu : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake so other scripts can read the current language and fonts; if
    /// several of these components wake, the last one to wake is the one kept here.
    /// </summary>
    public static LanguagesManagerMainMenu instance;

    /// <summary>
    /// Language code: 0 selects the English assets and strings, 1 the Arabic ones. It starts at 1,
    /// so with no stored preference the menu opens in Arabic.
    /// </summary>
    private int languageNumber = 1;

    /// <summary>
    /// Fonts
    /// </summary>
    [SerializeField]
    private Font fontEnglish;

    [SerializeField]
    private Font fontArabic;

    /// <summary>
    /// Headers
    /// </summary>
    [SerializeField]
    private Sprite spriteHeaderEnglish;

    [SerializeField]
    private Sprite spriteHeaderArabic;

    /// <summary>
    /// PanelStop
    /// </summary>
    [SerializeField]
    private Image imageHeaderPSp;

    /// <summary>
    /// These Inspector references are written without null checks by Transulate and SwitchFont, so
    /// each of them must be assigned or applying a language throws at that line.
    /// </summary>
    [SerializeField]
    private Text textStartPSt;

    [SerializeField]
    private Text textThemePSt;

    [SerializeField]
    private Text textBuyCoinsPSt;

    /// <summary>
    /// PanelChoose
    /// </summary>
    [SerializeField]
    private Image imageHeaderPCh;

    [SerializeField]
    private Text textSinglePCh;

    [SerializeField]
    private Text textOnLinePCh;

    /// <summary>
    /// PanelTheme
    /// </summary>
    [SerializeField]
    private Image imageHeaderPT;

    [SerializeField]
    private Text textThemPT;

    [SerializeField]
    private Text textApplyPT;

    /// <summary>
    /// PanelShop
    /// </summary>
    [SerializeField]
    private Image imageHeaderPSh;

    [SerializeField]
    private Text textShopPSh;

    [SerializeField]
    private Text textBuyCoins;

    [SerializeField]
    private Text textFree;

    [SerializeField]
    private Text textExit;

    [SerializeField]
    private Text textExitYes;

    [SerializeField]
    private Text textExitNo;

    /// <summary>
    /// PanelSingle
    /// </summary>
    [SerializeField]
    private Image imageHeaderPSin;

    [SerializeField]
    private Text textSinglePSin;

    [SerializeField]
    private Text textOnePlayerPSin;

    [SerializeField]
    private Text textTwoPlayerPSin;

    /// <summary>
    /// Read-only view of the code; it changes only by loading from PlayerPrefs or through
    /// ClickOnButtonLanguage.
    /// </summary>
    public int LanguageNumberPro
    {
		get{return languageNumber;}
    }

    public Font FontArabic
    {
        get { return fontArabic; }
    }

    public Font FontEnglish
    {
        get { return fontEnglish; }
    }

    void Awake()
    {
        // Set before the preference is loaded, and Unity runs every Awake before any Start, so
        // other scripts can use this from their Start.
        instance = this;
        PalyerPrefsManager();
    }

    void Start()
    {
        // Reads the preference again and then writes all labels once when the scene starts.
        PalyerPrefsManager();
        Transulate();
    }

    /// <summary>
    /// On the first run the key is missing, so it is seeded with 1 and the field keeps its initial
    /// 1, which keeps the field and the preference in agreement. On later runs the stored value is
    /// taken as is, with no range check.
    /// </summary>
    private void PalyerPrefsManager()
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

    public void ClickOnButtonLanguage()
    {
        // Toggles 0 to 1 and 1 to 0. Any other value is left unchanged but is still saved back,
        // and Transulate then matches no case.
        if (languageNumber == 0)
        {
            languageNumber = 1;
        }
        else if (languageNumber == 1)
        {
            languageNumber = 0;
        }

        // Saved right away under the same key that the one-player and two-player language managers
        // read in their Awake, so their scenes open in the chosen language.
        PlayerPrefs.SetInt("Language", languageNumber);

        Transulate();
    }

    private void Transulate()
    {
        // Fonts are set first, so each Text already has the font for the target language when its
        // new string is assigned below.
        SwitchFont();

        switch (languageNumber)
        {
            // English: plain string literals, with the English header sprite on all five panel
            // headers.
            case 0:

                /// <summary>
                /// PanelStop
                /// </summary>
                imageHeaderPSp.sprite = spriteHeaderEnglish;
                textStartPSt.text = "Start";
                textThemePSt.text = "Themes";
                textBuyCoinsPSt.text = "Buy Coins";

                /// <summary>
                /// PanelChoose
                /// </summary>
                imageHeaderPCh.sprite = spriteHeaderEnglish;
                textSinglePCh.text = "Single";
                textOnLinePCh.text = "Online";

                /// <summary>
                /// PanelTheme
                /// </summary>
                imageHeaderPT.sprite = spriteHeaderEnglish;
                textThemPT.text = "Themes";
                textApplyPT.text = "Apply";

                /// <summary>
                /// PanelShop
                /// </summary>
                imageHeaderPSh.sprite = spriteHeaderEnglish;
                textShopPSh.text = "Shop";
                textFree.text = "Free";
                textBuyCoins.text = "Buy Coins";
                textExit.text = "Are you sure you exit ??";
                textExitYes.text = "Yes";
                textExitNo.text = "No";

                /// <summary>
                /// PanelSingle
                /// </summary>
                imageHeaderPSin.sprite = spriteHeaderEnglish;
                textSinglePSin.text = "Single";
                textOnePlayerPSin.text = "1 Player";
                textTwoPlayerPSin.text = "2 Player";

                break;

            // Arabic: each literal goes through ArabicFixer.Fix before it is assigned, and the
            // Arabic header sprite replaces the English one on the same five headers.
            case 1:

                /// <summary>
                /// PanelStop
                /// </summary>
                imageHeaderPSp.sprite = spriteHeaderArabic;
                textStartPSt.text = ArabicFixer.Fix("ابدا");
                textThemePSt.text = ArabicFixer.Fix("التصميم");
                textBuyCoinsPSt.text = ArabicFixer.Fix("اشتري قروش");

                /// <summary>
                /// PanelChoose
                /// </summary>
                imageHeaderPCh.sprite = spriteHeaderArabic;
                textSinglePCh.text = ArabicFixer.Fix("منفرد");
                textOnLinePCh.text = ArabicFixer.Fix("اون لاين");

                /// <summary>
                /// PanelTheme
                /// </summary>
                imageHeaderPT.sprite = spriteHeaderArabic;
                textThemPT.text = ArabicFixer.Fix("التصميم");
                textApplyPT.text = ArabicFixer.Fix("تطبيق");

                /// <summary>
                /// PanelShop
                /// </summary>
                imageHeaderPSh.sprite = spriteHeaderArabic;
                textShopPSh.text = ArabicFixer.Fix("المتجر");
                textFree.text = ArabicFixer.Fix("مجانا");
                textBuyCoins.text = ArabicFixer.Fix("اشتري قروش  ");
                textExit.text = ArabicFixer.Fix("هل انتا متاكد من الخروج ؟؟ ");
                textExitYes.text = ArabicFixer.Fix("نعم");
                textExitNo.text = ArabicFixer.Fix("لا");

                /// <summary>
                /// PanelSingle
                /// </summary>
                imageHeaderPSin.sprite = spriteHeaderArabic;
                textSinglePSin.text = ArabicFixer.Fix("منفرد");
                textOnePlayerPSin.text = ArabicFixer.Fix("لاعب");
                textTwoPlayerPSin.text = ArabicFixer.Fix("لاعبين");

                break;
        }

    }

    /// <summary>
    /// Sets the font for the current code on each of the sixteen Text fields that Transulate
    /// writes. The header Images take only sprites, so they have no line here. A Text added to
    /// Transulate needs a matching line in both cases here, or it keeps its scene font.
    /// </summary>
    private void SwitchFont()
    {
        switch (languageNumber)
        {
            case 0:

                /// <summary>
                /// PanelStop
                /// </summary>
                textStartPSt.font = fontEnglish;
                textThemePSt.font = fontEnglish;
                textBuyCoinsPSt.font = fontEnglish;

                /// <summary>
                /// PanelChoose
                /// </summary>
                textSinglePCh.font = fontEnglish;
                textOnLinePCh.font = fontEnglish;

                /// <summary>
                /// PanelTheme
                /// </summary>
                textThemPT.font = fontEnglish;
                textApplyPT.font = fontEnglish;

                /// <summary>
                /// PanelShop
                /// </summary>
                textShopPSh.font = fontEnglish;
                textFree.font = fontEnglish;
                textBuyCoins.font = fontEnglish;
                textExit.font = fontEnglish;
                textExitNo.font = fontEnglish;
                textExitYes.font = fontEnglish;

                /// <summary>
                /// PanelSingle
                /// </summary>
                textSinglePSin.font = fontEnglish;
                textOnePlayerPSin.font = fontEnglish;
                textTwoPlayerPSin.font = fontEnglish;

                break;

            case 1:

                /// <summary>
                /// PanelStop
                /// </summary>
                textStartPSt.font = fontArabic;
                textThemePSt.font = fontArabic;
                textBuyCoinsPSt.font = fontArabic;

                /// <summary>
                /// PanelChoose
                /// </summary>
                textSinglePCh.font = fontArabic;
                textOnLinePCh.font = fontArabic;

                /// <summary>
                /// PanelTheme
                /// </summary>
                textThemPT.font = fontArabic;
                textApplyPT.font = fontArabic;

                /// <summary>
                /// PanelShop
                /// </summary>
                textShopPSh.font = fontArabic;
                textFree.font = fontArabic;
                textBuyCoins.font = fontArabic;
                textExit.font = fontArabic;
                textExitNo.font = fontArabic;
                textExitYes.font = fontArabic;

                /// <summary>
                /// PanelSingle
                /// </summary>
                textSinglePSin.font = fontArabic;
                textOnePlayerPSin.font = fontArabic;
                textTwoPlayerPSin.font = fontArabic;

                break;
        }
    }
}
