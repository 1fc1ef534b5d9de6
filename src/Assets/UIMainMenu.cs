/*
 * Drives the main menu. A splash panel gives way to the start panel after 2.5 seconds or on touch,
 * buttons load the game scenes, and the back key opens an exit prompt. A self-repeating timer adds
 * a heart. Starting one-player mode requires at least one heart in ScoreManager; otherwise a
 * localized message explains how to get one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ArabicSupport;

public class UIMainMenu : MonoBehaviour
{
    public static UIMainMenu instance;

    [SerializeField]
    private GameObject panelSplash, panelStart, panelMessage, panelLoadingl, panelExit;
    [SerializeField]
    private Text textMessage;

    /// <summary>
    /// True until the splash is touched; startSplash switches panels only while it is still true.
    /// </summary>
    private bool onClick;

    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        onClick = true;
        StartCoroutine(startSplash());
        // Schedules InvokeMethodAddHearts after 600 seconds. Because the method reschedules
        // itself, one heart is added every 600 seconds for as long as this menu stays loaded.
        Invoke( "InvokeMethodAddHearts", 600);

        if(LanguagesManagerMainMenu.instance.LanguageNumberPro == 0)
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
        }
        else
        {
            textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
        }
    }
    private void Update()
    {
        // The back key opens the exit prompt only while the start panel is showing.
        if( Input.GetKeyDown(KeyCode.Escape) && panelStart.gameObject.activeInHierarchy )
            panelExit.SetActive(true);
    }
    public void Exit()
    {
        Application.Quit();
    }
    private void InvokeMethodAddHearts()
    {
        Debug.Log("Add hearts from ui menu");
        ScoreManager.instance.AddHearts();
        Invoke( "InvokeMethodAddHearts", 600 );
    }
#region Panel Main Menu
    public void OnTouchSplashScreen()
    {
        onClick = false;
        panelSplash.SetActive(false);
        panelStart.SetActive(true);
    }
    private IEnumerator startSplash()
    {
        yield return new WaitForSeconds(2.5f);
        if(onClick)
        {
            panelSplash.SetActive(false);
            panelStart.SetActive(true);
        }
    }
    public void StartOnePlayer()
    {
        StartCoroutine(OnePlayer());
    }
    /// <summary>
    /// With at least one heart, the loading panel and the native activity indicator go up, and the
    /// zero-second wait lets a frame pass before the scene load. UIOnePlayerController stops the
    /// indicator in the new scene.
    /// </summary>
    private IEnumerator OnePlayer()
    {
        if(ScoreManager.instance.ScoreOfHeartsPro > 0)
        {
            panelLoadingl.SetActive(true);
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
            Handheld.StartActivityIndicator();
            yield return new WaitForSeconds(0);
            SceneManager.LoadScene("OnePlayer");
        }
        else
        {
            int languageNumber = LanguagesManagerMainMenu.instance.LanguageNumberPro;
            if(languageNumber == 0)
            {
                textMessage.font = LanguagesManagerMainMenu.instance.FontEnglish;
                textMessage.text = "\n You must have at least 1 heart to play\nor go to shop to buy one\n \"And we give you every 20 minutes one Heart\"";
            }
            else
            {
                textMessage.font = LanguagesManagerMainMenu.instance.FontArabic;
                textMessage.text = ArabicFixer.Fix("يجب ان يك،ن معكعلى الاقل\nقلب واحد للعب او ان تشتري\nمن المتجر ،نحن نقدم لك قلب واحد كل ٢٠ دقيقة");
            }
            panelMessage.SetActive(true);
        }
        yield return new WaitForSeconds(0);
        
    }
    public void TwoPlayer()
    {
        SceneManager.LoadScene("TwoPlayer");
    }
    public void Online()
    {
        SceneManager.LoadScene("MainNetwork");
    }
    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
#endregion
}
