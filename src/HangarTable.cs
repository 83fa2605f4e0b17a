/*
 * Rebuilds the table from the "DefenceHangar" Structure asset in the bundle, one PriseAndTime per
 * param row. Each call replaces the list, and with no bundle nothing changes.
 */
using System.Collections.Generic;
using UnityEngine;

public static class HangarTable
{
	public static List<PriseAndTime> table;
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("DefenceHangar", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
