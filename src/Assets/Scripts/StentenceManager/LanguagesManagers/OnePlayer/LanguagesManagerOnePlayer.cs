/*
 * Localizes the one-player scene's difficulty, round, choose and result labels between English
 * (code 0) and Arabic (code 1). All of the work happens once, in Awake. It publishes the static
 * instance, reads the code from the PlayerPrefs key "Language" shared with the menu manager, and
 * calls Transulate to apply fonts, header sprites and strings. Nothing here changes the code
 * afterwards, so a language change made elsewhere shows only when this component wakes again. A
 * code other than 0 or 1 matches no case, and the scene's own labels stay.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguagesManagerOnePlayer : MonoBehaviour
{
    /// <summary>
    /// Set first in Awake, before the labels are filled, so other scripts can reach the language
    /// code and the fonts through it.
    /// </summary>
    public static LanguagesManagerOnePlayer instance;

    /// <summary>
    /// Language code: 0 is English and 1 is Arabic. The initial 1 applies when no preference has
    /// been saved yet.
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
    /// PanelDifficulty
    /// </summary>
    [SerializeField]
    private Image imageHeaderPD;

    [SerializeField]
    private Text textDifficultyPD;

    [SerializeField]
    private Text textEasyPD;

    [SerializeField]
    private Text textMediumPD;

    [SerializeField]
    private Text textHardPD;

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
    /// PanelChoose
    /// </summary>
    [SerializeField]
    private Image imageHeaderPC;

    [SerializeField]
    private Text textChosePC;


    /// <summary>
    /// PanelSuccsussWinner
    /// </summary>
    [SerializeField]
    private Text textChampPSW;

    [SerializeField]
    private Text textYoyLosePSW;

    /// <summary>
    /// Winner
    /// </summary>
    [SerializeField]
    private Text textYoyWinPSL;

    /// <summary>
    /// Score label: both languages clear it to an empty string, so any score shown on it later is
    /// written by other code.
    /// </summary>
    [SerializeField]
    private Text textScorePSL;

    /// <summary>
    /// Read-only view of the code that was loaded in Awake.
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
        instance = this;

        // On the first run this seeds the shared key with 1 and keeps the field's initial 1. On
        // later runs the stored value is used without a range check.
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetInt("Language", 1);
        }
        else
        {
            languageNumber = PlayerPrefs.GetInt("Language");
        }

        // Applied directly in Awake, so the labels are already localized by the time any Start
        // runs.
        Transulate();
    }

    private void Transulate()
    {
        // Fonts are set before the strings, so each Text holds the font of the chosen language
        // when its text changes.
        SwitchFont();

        switch (languageNumber)
        {
            case 0:

                /// <summary>
                /// PanelDifficulty
                /// </summary>
                imageHeaderPD.sprite = spriteHeaderEnglish;
                textDifficultyPD.text = "Difficulty";
                textEasyPD.text = "Easy";
                textMediumPD.text = "Medium";
                textHardPD.text = "Hard";

                /// <summary>
                /// PanelRound
                /// </summary>
                imageHeaderPR.sprite = spriteHeaderEnglish;
                text1RoundPR.text = "1 Round";
                text3RoundPR.text = "3 Rounds";
                text5RoundPR.text = "5 Rounds";

                /// <summary>
                /// PanelChoose
                /// </summary>
                imageHeaderPC.sprite = spriteHeaderEnglish;
                textChosePC.text = "Choose";

                /// <summary>
                /// PanelSuccsussWinner
                /// </summary>
                textChampPSW.text = "The\nchamp\nis here";
                textYoyLosePSW.text = "You\nLose";

                /// <summary>
                /// PanelWinner
                /// </summary>
                textYoyWinPSL.text = "You\nWin";
                // Cleared in both languages, so the score label starts empty whatever the scene
                // held.
                textScorePSL.text = string.Empty;

                break;

            case 1:

                /// <summary>
                /// PanelDifficulty
                /// </summary>
                imageHeaderPD.sprite = spriteHeaderArabic;
                textDifficultyPD.text = ArabicFixer.Fix("الصعوبة");
                textEasyPD.text = ArabicFixer.Fix("سهل");
                textMediumPD.text = ArabicFixer.Fix("وسط");
                textHardPD.text = ArabicFixer.Fix("صعب");

                /// <summary>
                /// PanelRound
                /// </summary>
                imageHeaderPR.sprite = spriteHeaderArabic;
                // The Arabic one-round label carries no numeral, while the three-round and
                // five-round labels use Arabic-Indic digits.
                text1RoundPR.text = ArabicFixer.Fix("جولة");
                text3RoundPR.text = ArabicFixer.Fix("٣ جولات");
                text5RoundPR.text = ArabicFixer.Fix("٥ جولات");

                /// <summary>
                /// PanelChoose
                /// </summary>
                imageHeaderPC.sprite = spriteHeaderArabic;
                textChosePC.text = ArabicFixer.Fix("اختر");

                /// <summary>
                /// PanelSuccsussWinner
                /// </summary>
                textChampPSW.text = ArabicFixer.Fix("خاوه");
                textYoyLosePSW.text = ArabicFixer.Fix("لقد\nخسرت");

                /// <summary>
                /// PanelWinner
                /// </summary>
                textYoyWinPSL.text = ArabicFixer.Fix("لقد\nفزت");
                textScorePSL.text = string.Empty;

                break;
        }

    }

    /// <summary>
    /// Covers the same twelve Text fields that Transulate writes. The two header Images take only
    /// sprites, so a Text added there needs a line in both cases here.
    /// </summary>
    private void SwitchFont()
    {
        switch (languageNumber)
        {
            case 0:

                /// <summary>
                /// PanelDifficulty
                /// </summary>
                textDifficultyPD.font = fontEnglish;
                textEasyPD.font = fontEnglish;
                textMediumPD.font = fontEnglish;
                textHardPD.font = fontEnglish;

                /// <summary>
                /// PanelRound
                /// </summary>
                text1RoundPR.font = fontEnglish;
                text3RoundPR.font = fontEnglish;
                text5RoundPR.font = fontEnglish;

                /// <summary>
                /// PanelChoose
                /// </summary>
                textChosePC.font = fontEnglish;

                /// <summary>
                /// PanelSuccsussWinner
                /// </summary>
                textChampPSW.font = fontEnglish;
                textYoyLosePSW.font = fontEnglish;

                /// <summary>
                /// PanelWinner
                /// </summary>
                textYoyWinPSL.font = fontEnglish;
                textScorePSL.font = fontEnglish;

                break;

            case 1:

                /// <summary>
                /// PanelDifficulty
                /// </summary>
                textDifficultyPD.font = fontArabic;
                textEasyPD.font = fontArabic;
                textMediumPD.font = fontArabic;
                textHardPD.font = fontArabic;

                /// <summary>
                /// PanelRound
                /// </summary>
                text1RoundPR.font = fontArabic;
                text3RoundPR.font = fontArabic;
                text5RoundPR.font = fontArabic;

                /// <summary>
                /// PanelChoose
                /// </summary>
                textChosePC.font = fontArabic;

                /// <summary>
                /// PanelSuccsussWinner
                /// </summary>
                textChampPSW.font = fontArabic;
                textYoyLosePSW.font = fontArabic;

                /// <summary>
                /// PanelWinner
                /// </summary>
                textYoyWinPSL.font = fontArabic;
                textScorePSL.font = fontArabic;

                break;
        }
    }
}
