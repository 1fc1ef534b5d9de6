/*
 * Shows the English info sprite when the main-menu language number is 0, and the Arabic one
 * otherwise, each time the info view opens.
 */
using UnityEngine.UI;
using UnityEngine;


public class Information : MonoBehaviour {
    [SerializeField]
    private Sprite spriteInfoArabic;
    [SerializeField]
    private Sprite spriteInfoEnglish;
    [SerializeField]
    private Image imageInfo;


    public void OnOpenInfo()
    {
        if (LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
        {
            imageInfo.sprite = spriteInfoEnglish;
        }
        else
        {
            imageInfo.sprite = spriteInfoArabic;
        }
    }
}
