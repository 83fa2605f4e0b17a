/*
 * Registers twelve pack identifiers with GoogleIAB, passing a public key string and a server
 * validation URL, and reports scores to leaderboards through Unity's Social API. Awake publishes
 * the component through the static instanse field, and StartinApp creates a fresh itemsInfo list
 * on each call. When needOpenUI is true, a successful fair_rank report loads that board's scores
 * and then opens the leaderboard UI.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using Ionic.Zlib;


public class InAppTest_Google : MonoBehaviour
{
    public static InAppTest_Google instanse;
	private AppleIAPItem itemInfo;
	int score;
	int score2;

    public List<GoogleIABItem> itemsInfo;

    private void Awake()
	{
		instanse = this;
	}




    public void StartinApp(long id)
    {
        itemsInfo = new List<GoogleIABItem>();

        // The URL ends with the id and the escaped server address: id 7 gives PayServer +
        // "/validatePurchase/7/" + escaped serverIP + "/".
        GoogleIAB.Instance().Initialize
            (
             "YOUR_GOOGLE_PLAY_PUBLIC_KEY"
             , new string[] { "space_pack_1"
                , "space_pack_2"
                , "space_pack_3"
                , "space_pack_4"
                , "space_pack_5"
                , "space_pack_6"
                , "space_pack_1_bonus"
                , "space_pack_2_bonus"
                , "space_pack_3_bonus"
                , "space_pack_4_bonus"
                , "space_pack_5_bonus"
                , "space_pack_6_bonus"
            }
             , null
             , null
             , UniverseSystemInfo.PayServer + "/validatePurchase/" + id.ToString() + "/" + UnityEngine.WWW.EscapeURL(UniverseSystemInfo.serverIP) + "/"
            );
    }

    public void GetAllItemInfo()
    {
  
    }

    string ChangeItemCurrency(string currency)
    {
        string newCurrency = currency;

        // Maps four currency symbols to codes, for example "€" to "EUR"; any other string passes
        // through unchanged.
        switch (currency)
        {
            case "₽":
                newCurrency = "РУБ";
                break;
            case "£":
                newCurrency = "GBP";
                break;
            case "€":
                newCurrency = "EUR";
                break;
            case "¥":
                newCurrency = "CNY";
                break;
        }

        return newCurrency;
    }


    void Update()
	{

	}

    void ProcessLoadedScores(IScore[] scores)
	{
		if (scores.Length == 0)
		{
			Debug.Log("Error: no Scores found");
		}
		else
		{
			Debug.Log("Got " + scores.Length + " scores");

		}

		// The leaderboard UI opens even when no scores were found.
		Social.ShowLeaderboardUI();

	}

	void SendProgressToLeaderBoards(int progress)
	{
		Social.ReportScore(progress, "rank", (bool result) =>
		{
			if (result)
			{
				Debug.Log("Successfully reported score");

			}
			else
			{
				Debug.Log("Failed to report score");

			}
		});
	}

	public void SendProgressToLeaderBoards2(int progress, bool needOpenUI)
	{
		Social.ReportScore(progress, "fair_rank", (bool result) =>
		{
			if (result)
			{
				Debug.Log("Successfully reported score");

				if (needOpenUI)
				{
					Social.LoadScores("fair_rank", ProcessLoadedScores);
				}
			}
			else
			{
				Debug.Log("Failed to report score");
			}
		});
    }
}
