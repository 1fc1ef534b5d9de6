/*
 * Runs the main-menu shop: it pages through products two at a time, shows the player's coin and
 * heart totals, and sells either a heart or a theme. Products are matched by index across
 * spritesShopsArray, priceShopArray and nameOfProdcutInShopsArray, with indexOfShop pointing at
 * the left slot and indexOfShop + 1 at the right. A purchase checks the coin total through
 * ScoreManager, starts a countdown animation, then passes the price to
 * ScoreManager.CalculateCoins. Theme purchases are recorded through
 * ThemeManageMainMenu.ThemeBought, whose ThemeName pref keys CheckIfBoughtTheme later scans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the shop statically; a second Shop in the scene
    /// would replace the reference.
    /// </summary>
    public static Shop instance;
    /// <summary>
    /// Index of the product in the left slot. It moves in steps of 2, so it stays even, and the
    /// right slot uses indexOfShop + 1.
    /// </summary>
    private int indexOfShop;

    [SerializeField]
    private Image imageShop1, imageShop2;
    [SerializeField]
    private Text textPrice1, textPrice2;
    [SerializeField]
    private Button buttonNextPaper, buttonPrePaper;
    [SerializeField]
    private Text textScoreOfCoins, textScoreOfHearts;

    [SerializeField]
    private GameObject panelMessage;
    [SerializeField]
    private Text textMessage;
    [SerializeField]
    private GameObject panelOffer;
    [SerializeField]
    private GameObject textArabic, textEnglish;

    [SerializeField]
    private Sprite[] spritesShopsArray = new Sprite[2];
    public Sprite[] SpritesShopsArray { get { return spritesShopsArray; } }

    /// <summary>
    /// "Heart" is sold as a consumable; any other name is treated as a theme and must match one of
    /// ThemeManageMainMenu's English theme names for ThemeBought to record it.
    /// </summary>
    private string[] nameOfProdcutInShopsArray = { "Heart", "S7sman" };
    public string[] NameOfProdcutInShopsArray { get { return nameOfProdcutInShopsArray; } }

    /// <summary>
    /// Heart costs 25. S7sman costs 0, so its coin check passes for any non-negative balance and
    /// its countdown animation runs zero steps.
    /// </summary>
    private int[] priceShopArray = { 25, 0 };

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        indexOfShop = 0;

        // CheckIfBoughtTheme returns true when the name is not stored, so the offer panel shows
        // only while S7sman is unowned. Language 0 picks the English text object and any other
        // value picks the Arabic one.
        if(CheckIfBoughtTheme( "S7sman" ))
        {
            panelOffer.SetActive(true);
            if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
            {
                textEnglish.SetActive(true);
            }
            else
            {
                textArabic.SetActive(true);
            }
        }
    }

    public void OpenShop()
    {
        // Purchases update only the displayed totals, so call this on each opening to show
        // ScoreManager's current values.
        textScoreOfCoins.text = ScoreManager.instance.ScoreOfCoinsPro.ToString();
        textScoreOfHearts.text = ScoreManager.instance.ScoreOfHeartsPro.ToString();
    }
    /// <summary>
    /// Pages the two-slot view by two products. name must be exactly "next" or "pre"; any other
    /// string does nothing.
    /// </summary>
    public void ShposNextPre(string name)
    {
        switch(name)
        {
            case "next":
                // With two products, spritesShopsArray.Length - 2 is 0, so "next" on the first
                // page takes the else branch and shows the SOON message instead of paging.
                if(indexOfShop != spritesShopsArray.Length - 2)
                {
                    indexOfShop += 2;
                    imageShop1.sprite = spritesShopsArray[indexOfShop];
                    textPrice1.text = priceShopArray[indexOfShop].ToString();
                    imageShop2.sprite = spritesShopsArray[indexOfShop + 1];
                    textPrice2.text = priceShopArray[indexOfShop + 1].ToString();
                }
                else
                {
                    textMessage.text = "\n SOON ";
                    panelMessage.SetActive(true);
                    return;
                }

                // Hides Next once the right slot holds the last product; with 6 products that
                // happens at indexOfShop 4.
                if(indexOfShop + 2 == spritesShopsArray.Length)
                {
                    buttonNextPaper.gameObject.SetActive(false);
                }

                if(indexOfShop > 0)
                {
                    buttonPrePaper.gameObject.SetActive(true);
                }
                    
                
                break;
            case "pre":
                if(indexOfShop != 0)
                {
                    indexOfShop -= 2;
                    imageShop1.sprite = spritesShopsArray[indexOfShop];
                    textPrice1.text = priceShopArray[indexOfShop].ToString();
                    imageShop2.sprite = spritesShopsArray[indexOfShop + 1];
                    textPrice2.text = priceShopArray[indexOfShop + 1].ToString();
                }

                // indexOfShop is always below the array length here, so every "pre" press shows
                // Next again.
                if(indexOfShop < spritesShopsArray.Length)
                {
                    buttonNextPaper.gameObject.SetActive(true);
                }

                if(indexOfShop == 0)
                {
                    buttonPrePaper.gameObject.SetActive(false);
                }
                break;
        }
    }
    /// <summary>
    /// num selects the slot: 0 is the left product at indexOfShop and 1 is the right product at
    /// indexOfShop + 1.
    /// </summary>
    public void BuyTheme(int num)
    {
        switch(num)
        {
            case 0:
                // A heart can be bought repeatedly; each purchase adds one heart through AddHearts
                // before the price is charged.
                if( nameOfProdcutInShopsArray[indexOfShop] == "Heart" )
                {
                    if(ScoreManager.instance.ScoreOfCoinsPro >= priceShopArray[indexOfShop])
                    {
                        ScoreManager.instance.AddHearts();
                        // StartCoroutine runs the animation up to its first yield immediately, so
                        // the animation reads the starting total before CalculateCoins is called.
                        StartCoroutine( AddCoinsAnimations(indexOfShop) );
                        ScoreManager.instance.CalculateCoins( priceShopArray[indexOfShop] );
                        textScoreOfHearts.text = ScoreManager.instance.ScoreOfHeartsPro.ToString();
                    }
                    else
                        PopUpMessageDontHaveCoins();
                }
                else if(ScoreManager.instance.ScoreOfCoinsPro >= priceShopArray[indexOfShop])
                {
                    // If the left-slot theme is already owned, nothing happens and no message is
                    // shown.
                    if(CheckIfBoughtTheme(nameOfProdcutInShopsArray[indexOfShop]))
                    {
                        
                        StartCoroutine( AddCoinsAnimations(indexOfShop) );
                        ScoreManager.instance.CalculateCoins( priceShopArray[indexOfShop] );
                        ThemeManageMainMenu.instance.ThemeBought( nameOfProdcutInShopsArray[indexOfShop] );
                    }
                }
                else
                {
                    PopUpMessageDontHaveCoins();
                }
                break;
            case 1:
                // Ownership is checked before coins, so an owned theme reports "already bought"
                // even when the player has too few coins.
                if(CheckIfBoughtTheme(nameOfProdcutInShopsArray[indexOfShop + 1]))
                {
                    if(ScoreManager.instance.ScoreOfCoinsPro >= priceShopArray[indexOfShop + 1])
                    {
                        StartCoroutine( AddCoinsAnimations(indexOfShop + 1) );
                        ScoreManager.instance.CalculateCoins( priceShopArray[indexOfShop + 1] );
                        ThemeManageMainMenu.instance.ThemeBought( nameOfProdcutInShopsArray[indexOfShop + 1] );
                    }
                    else
                    {
                        PopUpMessageDontHaveCoins();
                    }
                }
                else
                {
                    if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
                    {
                        textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
                        textMessage.text = "You already bought this theme";
                        panelMessage.SetActive(true);
                    }
                    else
                    {
                        textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
                        textMessage.text = ArabicFixer.Fix("لقد اشتريته مسبقا");
                        panelMessage.SetActive(true);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Sets the matching font for the current language; Arabic text goes through ArabicFixer.Fix
    /// before display.
    /// </summary>
    private void PopUpMessageDontHaveCoins()
    {
        if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
            textMessage.text = "you don't have enough coins";
            panelMessage.SetActive(true);
        }
        else
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
            textMessage.text = ArabicFixer.Fix("لا تملك عدد كافي من القروش");
            panelMessage.SetActive(true);
        }
    }

    /// <summary>
    /// Counts the displayed coin total down by 10 per frame, with a coin sound each time, for price
    /// / 10 steps using integer division. For a price of 25 that is 2 steps, so 100 shows as 90,
    /// then 80. The final line then shows ScoreManager's actual total.
    /// </summary>
    private IEnumerator AddCoinsAnimations(int index)
    {
        int theScore = ScoreManager.instance.ScoreOfCoinsPro;
        for(int i = 0, count = ( priceShopArray[index] / 10 ) ; i < count ; i++)
        {
            theScore -= 10;
            textScoreOfCoins.text = theScore.ToString();
            AudioManagerMainMenu.instance.SourceSoundEffectPro.PlayOneShot( AudioManagerMainMenu.instance.CoinsAudioPro );
            yield return new WaitForSeconds(0);
        }
        textScoreOfCoins.text = ScoreManager.instance.ScoreOfCoinsPro.ToString();
    }
    /// <summary>
    /// Returns false as soon as a ThemeName0 to ThemeName{CountOfThemePro - 1} pref equals
    /// nameTheme, and true if none does. Callers therefore read true as "not yet owned".
    /// </summary>
    private bool CheckIfBoughtTheme(string nameTheme)
    {
        for(int i = 0 ; i < ThemeManageMainMenu.instance.CountOfThemePro ; i++)
        {
            string name = PlayerPrefs.GetString("ThemeName" + i);
            if(name == nameTheme)
                return false;
        }
        return true;
    }
}
