/*
 * Fills the table from the "Lab" Structure asset, one PriseAndTime per row and in order. The list
 * is rebuilt on each call, and nothing happens without a bundle.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ResearchLabTable
{
	public static List<PriseAndTime> table;
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("Lab", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
