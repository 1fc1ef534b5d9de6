/*
 * Runs the main-menu theme picker: it pages through themes one at a time, shows a lock panel over
 * unowned ones, and saves the chosen theme's name to the Theme pref. Ownership is stored in
 * PlayerPrefs as a ThemeName{i} key for each owned theme index i. Here, the key's presence alone
 * unlocks a theme. Shop reads the stored names through CheckIfBoughtTheme and adds new ones
 * through ThemeBought. The sprite array and both name arrays are parallel by index, and the sprite
 * count sets how many themes exist.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class ThemeManageMainMenu : MonoBehaviour
{
    public static ThemeManageMainMenu instance;
    /// <summary>
    /// Index of the theme on screen; ThemesNextPre keeps it between 0 and spritesThemesArray.Length
    /// - 1.
    /// </summary>
    private int indexOfThemes;

    [SerializeField]
    private Image imageTheme;
    [SerializeField]
    private Text textNameTheme;
    [SerializeField]
    private Button buttonApplyTheme, buttonNextPaper, buttonPrePaper;
    [SerializeField]
    private GameObject panelMessage;
    [SerializeField]
    private Text textMessage;
    [SerializeField]
    private GameObject panelLock;
    [SerializeField]
    private Sprite[] spritesThemesArray = new Sprite[2];

    private string[] nameOfProdcutInThemesEnglishArray = { "S7s", "S7sman" };
    /// <summary>
    /// These names are shown as stored, without ArabicFixer.Fix, unlike the message strings below.
    /// </summary>
    private string[] nameOfProductInThemesArabicArray = { "ﺲﺤﺳ", "ﻥﺎﻤﺴﺤﺳ" };

    /// <summary>
    /// Theme count, taken from the sprite array. Shop uses it to bound its scan of ThemeName keys,
    /// so both name arrays need at least this many entries.
    /// </summary>
    public int CountOfThemePro { get { return spritesThemesArray.Length; } }
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        indexOfThemes = 0;
        PlayerPrefsManager();
    }
    /// <summary>
    /// Seeds defaults on first run: the applied Theme is S7s, and slot 0 is marked owned under that
    /// name, so the first theme starts unlocked.
    /// </summary>
    private void PlayerPrefsManager()
    {
        if( !PlayerPrefs.HasKey("Theme") )
            PlayerPrefs.SetString("Theme", "S7s");
        
        if( !PlayerPrefs.HasKey("ThemeName0") )
            PlayerPrefs.SetString("ThemeName0", "S7s");
    }
    public void OpenPanelTheme()
    {
        // Resets the view to the first theme each time the panel opens, with Previous hidden.
        indexOfThemes = 0;

        imageTheme.sprite = spritesThemesArray[indexOfThemes];
        buttonNextPaper.gameObject.SetActive(true);
        buttonPrePaper.gameObject.SetActive(false);
        // Only the key's presence counts here, not its stored value.
        if(!PlayerPrefs.HasKey("ThemeName" + indexOfThemes))
        {
            panelLock.SetActive(true);
        }
        else
            panelLock.SetActive(false);

        if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
        {
            textNameTheme.font = LanguagesManagerMainMenu.instance.FontEnglish;
            textNameTheme.text = nameOfProdcutInThemesEnglishArray[indexOfThemes];
        }
        else
        {
            textNameTheme.font = LanguagesManagerMainMenu.instance.FontArabic;
            textNameTheme.text = nameOfProductInThemesArabicArray[indexOfThemes];
        }
            
    }
    public void ThemesNextPre(string name)
    {
        switch(name)
        {
            case "next":
                // At the last index, "next" does nothing.
                if(indexOfThemes != spritesThemesArray.Length - 1)
                {
                    indexOfThemes ++;

                    imageTheme.sprite = spritesThemesArray[indexOfThemes];
                    if(!PlayerPrefs.HasKey("ThemeName" + indexOfThemes))
                    {
                        panelLock.SetActive(true);
                    }
                    else
                        panelLock.SetActive(false);
                    if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
                    {
                        textNameTheme.font = LanguagesManagerMainMenu.instance.FontEnglish;
                        textNameTheme.text = nameOfProdcutInThemesEnglishArray[indexOfThemes];
                    }
                    else
                    {
                        textNameTheme.font = LanguagesManagerMainMenu.instance.FontArabic;
                        textNameTheme.text = nameOfProductInThemesArabicArray[indexOfThemes];
                    }
                        
                    
                    // Hides Next on reaching the last theme; with 2 themes that is index 1.
                    if(indexOfThemes + 1 == spritesThemesArray.Length)
                    {
                        buttonNextPaper.gameObject.SetActive(false);
                    }

                    if(indexOfThemes > 0)
                    {
                        buttonPrePaper.gameObject.SetActive(true);
                    }
                }
                break;
            case "pre":
                if(indexOfThemes != 0)
                {
                    indexOfThemes --;

                    imageTheme.sprite = spritesThemesArray[indexOfThemes];
                    if(!PlayerPrefs.HasKey("ThemeName" + indexOfThemes))
                    {
                        panelLock.SetActive(true);
                    }
                    else
                        panelLock.SetActive(false);
                    // Reads the language from the Language pref directly; 0 selects the English
                    // font and name.
                    if( PlayerPrefs.GetInt("Language") == 0 )
                    {
                        textNameTheme.font = LanguagesManagerMainMenu.instance.FontEnglish;
                        textNameTheme.text = nameOfProdcutInThemesEnglishArray[ indexOfThemes ];
                    }
                    else
                    {
                        textNameTheme.font = LanguagesManagerMainMenu.instance.FontArabic;
                        textNameTheme.text = nameOfProductInThemesArabicArray[ indexOfThemes ];
                    }
                        
                    
                    // Always true after a step back, so Next reappears.
                    if(indexOfThemes < spritesThemesArray.Length)
                    {
                        buttonNextPaper.gameObject.SetActive(true);
                    }

                    if(indexOfThemes == 0)
                    {
                        buttonPrePaper.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Stores name under ThemeName{i} for the first index whose English name matches exactly; for
    /// example, "S7sman" writes ThemeName1. An unmatched name stores nothing.
    /// </summary>
    public void ThemeBought(string name)
    {
        for(int i = 0 ; i < nameOfProdcutInThemesEnglishArray.Length ; i++)
        {
            if(name == nameOfProdcutInThemesEnglishArray[i])
            {
                PlayerPrefs.SetString("ThemeName" + i, name);
                break;
            }
        }
    }
    /// <summary>
    /// Saves the English name of the theme on screen as the Theme pref, which ThemeManagerTwoPlayer
    /// reads in its Start, then confirms in the current language.
    /// </summary>
    public void ApplyTheme()
    {
        Debug.Log(nameOfProdcutInThemesEnglishArray[indexOfThemes]);
        PlayerPrefs.SetString("Theme", nameOfProdcutInThemesEnglishArray[indexOfThemes]);
        if( LanguagesManagerMainMenu.instance.LanguageNumberPro == 0 )
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
            textMessage.text = "theme has been applied";
        }
        else
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
            textMessage.text = ArabicFixer.Fix("لقد تم تطبيق التصميم");
        }
        panelMessage.SetActive(true);
    }
    /// <summary>
    /// Tells the player that a locked theme has to be bought in the shop.
    /// </summary>
    public void PopUpMessageLockTheme()
    {   int languageNumber = LanguagesManagerMainMenu.instance.LanguageNumberPro;
        if(languageNumber == 0)
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
            textMessage.text = "To get this theme\nbuy it from the shop";
        }
        else
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
            textMessage.text = ArabicFixer.Fix("لتحصل على هذا التصميم\nاشتريه من المتجر");
        }
        
        panelMessage.SetActive(true);
    }
}
