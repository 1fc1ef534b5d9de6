/*
 * Localizes the two-player scene's round choices, player names and score labels between English
 * (code 0) and Arabic (code 1), using the code stored under the PlayerPrefs key "Language". Awake
 * reads the code, seeding it with 1 on the first run, and applies fonts and then strings through
 * Transulate. Only after that does it publish the static instance. Both score labels are reset to
 * a zero-score text in either language.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguagesManagerTwoPlayer : MonoBehaviour
{
    public static LanguagesManagerTwoPlayer instance;

    /// <summary>
    /// 0 is English and 1 is Arabic. The initial 1 holds when nothing is stored, and any other
    /// stored value leaves the scene's labels untouched.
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
    /// PanelRound
    /// </summary>
    [SerializeField]
    private Image imageHeaderPR;

    [SerializeField]
    private Text text1RoundPR;

    [SerializeField]
    private Text text3RoundPR;

    [SerializeField]
    private Text text5RoundPR;

    /// <summary>
    /// PanelTwoPlayer
    /// </summary>
    [SerializeField]
    private Text textplayer1;

    [SerializeField]
    private Text textplayer2;

    [SerializeField]
    private Text textPlayer1Score;

    [SerializeField]
    private Text textPlayer2Score;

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
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetInt("Language", 1);
        }
        else
        {
            languageNumber = PlayerPrefs.GetInt("Language");
        }

        Transulate();

        // Assigned only after the labels are written, so instance is not yet set while Transulate
        // runs.
        instance = this;
    }

    private void Transulate()
    {
        SwitchFont();

        switch (languageNumber)
        {
            case 0:

                /// <summary>
                /// PanelRound
                /// </summary>
                imageHeaderPR.sprite = spriteHeaderEnglish;
                text1RoundPR.text = "1 Round";
                text3RoundPR.text = "3 Rounds";
                text5RoundPR.text = "5 Rounds";

                // Player names and score labels have no header; only the round panel swaps its
                // header sprite.
                textplayer1.text = "Player 1";
                textplayer2.text = "Player 2";

                textPlayer1Score.text = "Score = 0";
                textPlayer2Score.text = "Score = 0";

                break;

            case 1:

                /// <summary>
                /// PanelRound
                /// </summary>
                imageHeaderPR.sprite = spriteHeaderArabic;
                text1RoundPR.text = ArabicFixer.Fix("جولة");
                text3RoundPR.text = ArabicFixer.Fix("٣ جولات");
                text5RoundPR.text = ArabicFixer.Fix("٥ جولات");

                textplayer1.text = ArabicFixer.Fix("اللاعب الاول");
                textplayer2.text = ArabicFixer.Fix("اللاعب الثاني");

                textPlayer1Score.text = ArabicFixer.Fix("النقاط = ٠");
                textPlayer2Score.text = ArabicFixer.Fix("النقاط = ٠");

                break;
        }

    }

    /// <summary>
    /// Sets the font on the same seven Text fields that Transulate writes; the header Image changes
    /// only by sprite.
    /// </summary>
    private void SwitchFont()
    {
        switch (languageNumber)
        {
            case 0:

                /// <summary>
                /// PanelRound
                /// </summary>
                text1RoundPR.font = fontEnglish;
                text3RoundPR.font = fontEnglish;
                text5RoundPR.font = fontEnglish;

                textplayer1.font = fontEnglish;
                textplayer2.font = fontEnglish;

                textPlayer1Score.font = fontEnglish;
                textPlayer2Score.font = fontEnglish;


                break;

            case 1:

                /// <summary>
                /// PanelRound
                /// </summary>
                text1RoundPR.font = fontArabic;
                text3RoundPR.font = fontArabic;
                text5RoundPR.font = fontArabic;

                textplayer1.font = fontArabic;
                textplayer2.font = fontArabic;

                textPlayer1Score.font = fontArabic;
                textPlayer2Score.font = fontArabic;
                break;
        }
    }
}
