/*
 * On click, reports the int saved under PlayerScore (0 if unset) to the XO_with_S7S leaderboard
 * and logs whether the report succeeded.
 */
using UnityEngine;

public class PostScore : MonoBehaviour
{
    public static PostScore instance;

    private const string leaderboard = "XO_with_S7S";

    private void Awake()
    {
        instance = this;
    }
    public void OnClicked()
    {
        Social.ReportScore(PlayerPrefs.GetInt("PlayerScore"), leaderboard, (bool success) =>
        {
            Debug.Log("Post score : " + success);
        });
    }
}
