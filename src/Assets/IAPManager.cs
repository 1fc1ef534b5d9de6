/*
 * Lets the player page through four coin packs and buy the one on show. index selects a pack in
 * two parallel arrays of prices and coin counts. BuyCoinsNextPre moves index and updates the
 * labels and paging buttons, and BuyCoins asks the purchaser for the product id matching that
 * pack. AddCoins credits that pack's coins, saves the total and counts the display up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class IAPManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the instance that woke last.
    /// </summary>
    public static IAPManager iapInstance = null;
    private int index;
    /// <summary>
    /// priceArray and countOfCoinsArray share indexes: pack i costs priceArray[i] and gives
    /// countOfCoinsArray[i] coins.
    /// </summary>
    float[] priceArray = new float[] { 0.99f, 1.99f, 2.99f, 19.99f };
    int[] countOfCoinsArray = new int[] { 500, 1500, 4500, 50000 };
    [SerializeField]
    private Text textPrice;
    [SerializeField]
    private Text textCountOfCoins;
    [SerializeField]
    private Button buttonNextPaper;
    [SerializeField]
    private Button buttonPrePaper;
    [SerializeField]
    private Text textScoreOfCoins;
    [SerializeField]
    private GameObject panelMeassge;
    [SerializeField]
    private Text textMeassage;

    private void Awake()
    {
        iapInstance = this;
    }
    void Start () {
        index = 0;
    }
    public void OpenBuyCoins()
    {
        textScoreOfCoins.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    /// <summary>
    /// "next" moves up, stops at the last pack and hides the next button there; "pre" moves down,
    /// stops at 0 and hides the previous button. For example, "next" from index 2 shows 19.99 $ and
    /// 50000 and hides next. Other names do nothing.
    /// </summary>
    public void BuyCoinsNextPre(string name)
    {
        switch (name)
        {
            case "next":
                if (index != countOfCoinsArray.Length - 1)
                {
                    index++;
                    textPrice.text = priceArray[index].ToString() + " $";
                    textCountOfCoins.text = countOfCoinsArray[index].ToString();

                    if (index + 1 == countOfCoinsArray.Length)
                    {
                        buttonNextPaper.gameObject.SetActive(false);
                    }
                    if (index > 0)
                    {
                        buttonPrePaper.gameObject.SetActive(true);
                    }
                }
                break;
            case "pre":
                if (index != 0)
                {
                    index--;
                    textPrice.text = priceArray[index].ToString() + " $";
                    textCountOfCoins.text = countOfCoinsArray[index].ToString();
                    if (index < countOfCoinsArray.Length)
                    {
                        buttonNextPaper.gameObject.SetActive(true);
                    }
                    if (index == 0)
                    {
                        buttonPrePaper.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    public void BuyCoins()
    {
        Debug.Log("Buy");
        // Product ids follow the same order as the arrays; an index outside 0 to 3 buys nothing.
        switch (index)
        {
            case 0:
                CompleteProject.Purchaser.instance.BuyProduct("500coins");
                break;
            case 1:
                CompleteProject.Purchaser.instance.BuyProduct("1500coins");
                break;
            case 2:
                CompleteProject.Purchaser.instance.BuyProduct("4500coins");
                break;
            case 3:
                CompleteProject.Purchaser.instance.BuyProduct("50000coins");
                break;
        }
    }

    public void AddCoins()
    {
        Debug.Log("AddCoins");
        StartCoroutine(AddCoinsAnimations());
    }

    /// <summary>
    /// Adds the pack to the stored total first, then counts the label up from the old total in
    /// steps of 100, one step per yield. A coin sound plays every fifth step; for example, 1500
    /// coins gives 15 steps and 3 sounds.
    /// </summary>
    IEnumerator AddCoinsAnimations()
    {
        Debug.Log("AddCoinsAnimations");
        int score = ScoreManager.instance.ScoreOfCoinsPro;
        ScoreManager.instance.ScoreOfCoinsPro += countOfCoinsArray[index];
        PlayerPrefs.SetInt("Coins", ScoreManager.instance.ScoreOfCoinsPro);
        for (int i=0;i< (countOfCoinsArray[index] / 100);i++)
        {
            score += 100;
            textScoreOfCoins.text = score.ToString();
            if((i+1) % 5 == 0)
                AudioManagerMainMenu.instance.SourceSoundEffectPro.PlayOneShot(AudioManagerMainMenu.instance.CoinsAudioPro);
            yield return new WaitForSeconds(0f);
        }
    }
}
