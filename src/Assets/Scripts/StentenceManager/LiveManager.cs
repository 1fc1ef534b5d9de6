/*
 * Restores hearts based on the time elapsed since a timestamp saved under the PlayerPrefs key
 * "CurrentTime". Start compares that timestamp with now. At an hour or more it refills the hearts
 * to 3, provided no more than 3 are held. Otherwise each full 20 minutes gives back one heart, up
 * to 3. The count is kept in PlayerPrefs "Hearts" and in ScoreManager.instance, which must be set
 * before this Start runs.
 */
using UnityEngine;

public class LiveManager : MonoBehaviour
{
	public static LiveManager instance;

	private System.DateTime arrivalTime;
	private System.DateTime departureTime;

	private System.DateTime currentTime;
	private System.TimeSpan travelTime;

	private int min;

	private int sec;

	private int iterative;

	private int score;

	public System.TimeSpan TravelTimePro
	{
		get{return travelTime;}
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		NewTime();
	}

	public System.DateTime CurrentTimePro
	{
		get{return currentTime;}

		set{currentTime = value;}
	}

	private void NewTime()
	{
		score = PlayerPrefs.GetInt("Hearts");

		if (!PlayerPrefs.HasKey("FirstTime"))
		{
			PlayerPrefs.SetInt("FirstTime", 1);
		} 
		else 
		{
			// A failed parse leaves departureTime at DateTime.MinValue, so the elapsed time is
			// large enough to take the one-hour branch.
			System.DateTime.TryParse(PlayerPrefs.GetString("CurrentTime"), out departureTime);

			arrivalTime = System.DateTime.Now;

			travelTime = (arrivalTime - departureTime);

			Debug.Log("departureTime = " + departureTime);

			Debug.Log("arrivalTime = " + arrivalTime);

			Debug.Log("travelTime = " + travelTime);

			Debug.Log(travelTime.Minutes);

			/// <summary>
			/// At least an hour has passed: refill the hearts to 3
			/// </summary>
			if ((travelTime.Days > 0) || (travelTime.Hours > 0))
			{
				if (score <= 3)
				{
					PlayerPrefs.SetInt("Hearts", 3);

					ScoreManager.instance.ScoreOfHeartsPro = 3;

					currentTime = System.DateTime.Now;

					arrivalTime = System.DateTime.Now;

					travelTime = (arrivalTime - departureTime);

					PlayerPrefs.SetString("CurrentTime", currentTime.ToString());
				}
			} 
			/// <summary>
			/// Every 20 minutes that have passed give back one heart
			/// </summary>
			else if (travelTime.Minutes >= 20)
			{
				// Minutes is the 0–59 part of the span, so this gives 1 for 20–39 minutes and 2
				// for 40–59. For example, 45 minutes with 1 heart gives 2, adds 2 hearts and
				// reaches 3.
				iterative = (travelTime.Minutes / 20);

				switch (iterative)
				{
				case 1:

					if (score <= 2)
					{
						AddHearts(1);
					}
					break;

				case 2:

					if (score <= 1)
					{
						AddHearts(2);
					}
					else if (score == 2)
					{
						AddHearts(1);
					}

					break;
				}

				currentTime = System.DateTime.Now;

				arrivalTime = System.DateTime.Now;

				travelTime = (arrivalTime - departureTime);

				PlayerPrefs.SetString("CurrentTime", currentTime.ToString());
			}			
		}
	} 

	/// <summary>
	/// Saves a new timestamp only when at least 20 minutes had passed at Start. On the first run
	/// travelTime is still zero, so nothing is saved.
	/// </summary>
	void OnApplicationQuit()
	{
		if (travelTime.TotalMinutes < 20) 
		{
			Debug.Log(travelTime.Minutes + " less the 20 minut");

		}		
		else
		{
			currentTime = System.DateTime.Now;

			PlayerPrefs.SetString("CurrentTime", currentTime.ToString());
		}
	}

	private void AddHearts(int value)
	{
		PlayerPrefs.SetInt("Hearts", ScoreManager.instance.ScoreOfHeartsPro + value);

		ScoreManager.instance.ScoreOfHeartsPro = PlayerPrefs.GetInt("Hearts");
	}
}
