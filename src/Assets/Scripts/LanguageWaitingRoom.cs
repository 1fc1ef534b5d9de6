/*
 * Applies the saved English (0) or Arabic (1) choice to the waiting-room screen. Awake loads the
 * shared "Language" preference, then Transulate sets fonts through SwitchFont and writes the
 * header sprite and both labels. ClickOnButtonLanguage flips and saves the value, so the choice
 * also reaches LanguageNetwork, which reads the same key.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguageWaitingRoom : MonoBehaviour
{
    public static LanguageWaitingRoom instance;
    /// <summary>
    /// The default of 1 (Arabic) matches the value stored on a first run, so the screen agrees with
    /// the preference even before the key exists.
    /// </summary>
    private int languageNumber = 1;
    #region
    [SerializeField]
    private Font fontEnglish;
    [SerializeField]
    private Font fontArabic;
    [SerializeField]
    private Sprite spriteHeaderEnglish;
    [SerializeField]
    private Sprite spriteHeaderArabic;
    [SerializeField]
    private Image spriteHeaderWaiting;
    [SerializeField]
    private Text waitingText;
    [SerializeField]
    private Text leaveGameText;
    #endregion


    public int LanguageNumberPro { get => languageNumber; }
    public Font FontArabic { get => fontArabic; }
    public Font FontEnglish { get => fontEnglish; }


    void Awake()
    {
        instance = this;

        PalyerPrefsManager();
        Transulate();
    }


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
    /// Same flip as in LanguageNetwork: 0 and 1 swap and other values stay. Saving before
    /// reapplying keeps both scripts in step the next time either one wakes.
    /// </summary>
    public void ClickOnButtonLanguage()
    {
        if (languageNumber == 0)
        {
            languageNumber = 1;
        }
        else if (languageNumber == 1)
        {
            languageNumber = 0;
        }

        PlayerPrefs.SetInt("Language", languageNumber);
        Transulate();
    }


    void Transulate()
    {

        SwitchFont();


        switch (languageNumber)
        {
            case 0://English
                spriteHeaderWaiting.sprite = spriteHeaderEnglish;
                waitingText.text = "Connecting you with other player";
                leaveGameText.text = "Leave Game";
                break;
            case 1://Arabic
                spriteHeaderWaiting.sprite = spriteHeaderArabic;
                // The line breaks are embedded in the literal before it is fixed, so the message
                // is split over three lines.
                waitingText.text = ArabicFixer.Fix("سيتم ايصالك\nمع اللاعب\nالاخر");
                leaveGameText.text = ArabicFixer.Fix("غادر اللعبة");
                break;
        }
    }


    void SwitchFont()
    {
        switch (languageNumber)
        {
            case 0://English
                waitingText.font = fontEnglish;
                leaveGameText.font = fontEnglish;
                break;
            case 1://Arabic
                waitingText.font = fontArabic;
                leaveGameText.font = fontArabic;
                break;
        }
    }
}
