/*
 * Shows a Unity Ads advertisement on one of every three calls to StartAdvertisements. The call
 * counter is kept in the adsCount pref, so the cycle continues across sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShowAds : MonoBehaviour
{
    public static ShowAds instance;

    /// <summary>
    /// Cycles 0, 1, 2 and back to 0. An ad is attempted only when a call finds the counter at 0.
    /// </summary>
    private int adsCount;
    private void Awake()
    {
        instance = this;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        if(!PlayerPrefs.HasKey("adsCount"))
        {
            PlayerPrefs.SetInt("adsCount", 0);
        }
        else
        {
            adsCount = PlayerPrefs.GetInt("adsCount");
        }
    }
    public void StartAdvertisements()
    {
        if(adsCount == 0)
        {
            adsCount++;
            PlayerPrefs.SetInt("adsCount", adsCount);
            // If no ad is ready, the counter still advances, so that turn passes without an ad.
            if( Advertisement.IsReady() )
            {
                Advertisement.Show();
                Debug.Log("Advertisement");
            }
        }
        else
        {
            adsCount++;
            PlayerPrefs.SetInt("adsCount", adsCount);
            if(adsCount == 3)
            {
                adsCount = 0;
                PlayerPrefs.SetInt("adsCount", adsCount);
            }
        }
    }

}
