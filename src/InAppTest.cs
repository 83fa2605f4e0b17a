/*
 * Registers twelve pack identifiers with AppleIAP, collects price info for the six base packs, and
 * reports scores to leaderboards through Unity's Social API. Awake publishes the component through
 * the static instanse field. StartinApp must run before GetAllItemInfo, because it creates the
 * itemsInfo list that GetAllItemInfo clears. When needOpenUI is true, a successful fair_rank
 * report loads that board's scores and then opens the leaderboard UI.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using Ionic.Zlib;


public class InAppTest : MonoBehaviour
{
	public static InAppTest instanse;
	private AppleIAPItem itemInfo;
	int score;
	int score2;

	public List<AppleIAPItem> itemsInfo;


	private void Awake()
	{
		instanse = this;
	}

	


    public void StartinApp(long id)
    {
        itemsInfo = new List<AppleIAPItem>();

        // The validation URL embeds the id and the escaped server address: id 42 yields PayServer
        // + "/validatePurchase/42/" + escaped serverIP + "/".
        AppleIAP.Instance().Initialize(
            new string[] {
                "space_pack_1"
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
            },
            true,
            false,
            UniverseSystemInfo.PayServer + "/validatePurchase/" + id.ToString() + "/" + UnityEngine.WWW.EscapeURL(UniverseSystemInfo.serverIP) + "/");
        }

    public void GetAllItemInfo()
	{
		itemsInfo.Clear();

		for (int i = 0; i < 6; i++)
		{
			// Only space_pack_1 to space_pack_6 are queried, and each item's currency symbol is
			// swapped for a code before the item is stored.
			AppleIAPItem item = AppleIAP.Instance().GetItemInfo("space_pack_" + (i + 1));
			item.currency = ChangeItemCurrency(item.currency);
			itemsInfo.Add(item);
		}
	}

	string ChangeItemCurrency(string currency)
	{
		string newCurrency = currency;

		// Any symbol without a case, such as "$", is returned unchanged.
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
