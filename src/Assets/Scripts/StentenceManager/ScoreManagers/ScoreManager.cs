/*
 * Keeps the player's score, coins and hearts in fields mirrored to PlayerPrefs, and each method
 * that changes a value writes it back at once. Start loads the values or seeds them. A first run
 * gets score 0, 10 coins, 3 hearts and a coin threshold of 50. A save that has Coins or Hearts
 * without the matching "FreeCoins" or "FreeHearts" marker gets a one-time bonus of 25 coins or 5
 * hearts. Score gains depend on GameManagerOnePlayer's mode string, and CalculateScore pays 10
 * coins for each 50-point threshold crossed.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    private int scoreOfCoins;

    private int scoreOfHearts;

    private int playerScore;


    /// <summary>
    /// Next score at which 10 coins are paid. It rises by 50 each time and is saved under
    /// "CheckScore".
    /// </summary>
    private int checkScore;

    public int PlayerScorePro
    {
        get { return playerScore; }
        set { playerScore = value; }
    }

    public int ScoreOfCoinsPro
    {
        get { return scoreOfCoins; }
        set { scoreOfCoins = value; }
    }

    public int ScoreOfHeartsPro
    {
        get { return scoreOfHearts; }
        set { scoreOfHearts = value; }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Values are loaded in Start, not Awake, so reads through the properties before then return 0.
    /// </summary>
    void Start()
    {
        PlayerPrefsManager();
        Debug.Log(PlayerPrefs.GetInt("Coins"));
    }

    private void PlayerPrefsManager()
    {
		if (!PlayerPrefs.HasKey("PlayerScore"))
		{
			PlayerPrefs.SetInt("PlayerScore", 0);

			playerScore = PlayerPrefs.GetInt("PlayerScore");
		} 
		else 
		{
			playerScore = PlayerPrefs.GetInt("PlayerScore");
		}
		
        if (!PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetInt("Coins", 10);

            scoreOfCoins = PlayerPrefs.GetInt("Coins");

            PlayerPrefs.SetInt("FreeCoins", 0);

        }
        else if (!PlayerPrefs.HasKey("FreeCoins"))
        {

            scoreOfCoins = (PlayerPrefs.GetInt("Coins") + 25);
            PlayerPrefs.SetInt("Coins", scoreOfCoins);

            PlayerPrefs.SetInt("FreeCoins", 0);

        }
        else
        {
            scoreOfCoins = PlayerPrefs.GetInt("Coins");
        }

        if (!PlayerPrefs.HasKey("Hearts"))
        {
            PlayerPrefs.SetInt("Hearts", 3);
            scoreOfHearts = PlayerPrefs.GetInt("Hearts");

            PlayerPrefs.SetInt("FreeHearts", 0);
        }
        else if (!PlayerPrefs.HasKey("FreeHearts"))
        {
            PlayerPrefs.SetInt("FreeHearts", 0);

            scoreOfHearts = (PlayerPrefs.GetInt("Hearts") + 5);
            PlayerPrefs.SetInt("Hearts", scoreOfHearts);

            Debug.Log("Add 5 hearts");

        }
        else
        {
            scoreOfHearts = PlayerPrefs.GetInt("Hearts");
        }

		if (!PlayerPrefs.HasKey("CheckScore"))
		{
			PlayerPrefs.SetInt("CheckScore", 50);

			checkScore = PlayerPrefs.GetInt("CheckScore");
		} 
		else
		{
			checkScore = PlayerPrefs.GetInt("CheckScore");
		}
    }

    public void AddScoreEveryRound()
    {
        // Adds 1 for Easy, 2 for Medium and 3 for Hard. Any other mode string adds nothing, but
        // the score is still saved.
        switch (GameManagerOnePlayer.instance.GamePlayModePro)
        {
            case "Easy":

                playerScore = (playerScore + 1);

                break;

            case "Medium":

                playerScore = (playerScore + 2);

                break;

            case "Hard":

                playerScore = (playerScore + 3);

                break;
        }

        PlayerPrefs.SetInt("PlayerScore", playerScore);
    }

    public void CalculateScore()
    {
        // Multiplies the round by 1 for Easy, 3 for Medium and 5 for Hard; for example, round 3 in
        // Medium adds 9.
        int round = GameManagerOnePlayer.instance.RoundPro;

        switch (GameManagerOnePlayer.instance.GamePlayModePro)
        {
            case "Easy":

                playerScore = (playerScore + round);

                break;

            case "Medium":

                playerScore = (playerScore + (round * 3));

                break;

            case "Hard":

                playerScore = (playerScore + (round * 5));

                break;
        }

        PlayerPrefs.SetInt("PlayerScore", playerScore);

        AddCoinsEvery50Score();
    }

    private void AddCoinsEvery50Score()
    {
        // A loop, so one large gain can cross several thresholds. For example, score 120 with
        // threshold 50 pays at 50 and at 100, adds 20 coins and leaves the threshold at 150.
        while (playerScore >= checkScore)
        {
			scoreOfCoins = (scoreOfCoins + 10);

			PlayerPrefs.SetInt("Coins", scoreOfCoins);

			checkScore = checkScore + 50;

			PlayerPrefs.SetInt("CheckScore", checkScore);

        }
    }

    public void CalculateCoins(int price)
    {
		scoreOfCoins = (scoreOfCoins - price);

		PlayerPrefs.SetInt("Coins", scoreOfCoins);
    }

    public void AddCoins()
    {
        // Coins per call: 5 for Easy, 10 for Medium, 15 for Hard; any other mode adds nothing.
        switch (GameManagerOnePlayer.instance.GamePlayModePro)
        {
            case "Easy":

                scoreOfCoins = (scoreOfCoins + 5);

                break;

            case "Medium":

                scoreOfCoins = (scoreOfCoins + 10);

                break;

            case "Hard":

                scoreOfCoins = (scoreOfCoins + 15);

                break;
        }

		PlayerPrefs.SetInt("Coins", scoreOfCoins);
    }

    /// <summary>
    /// Adds one heart and saves it. This method and SubtractHearts apply no cap or floor; the limit
    /// of 3 appears only in LiveManager's refill logic.
    /// </summary>
    public void AddHearts()
    {
		scoreOfHearts = scoreOfHearts + 1;

		PlayerPrefs.SetInt("Hearts", scoreOfHearts);
    }

    public void SubtractHearts()
    {
		scoreOfHearts = scoreOfHearts - 1;

		PlayerPrefs.SetInt("Hearts", scoreOfHearts);
    }
}
