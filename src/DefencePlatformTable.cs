/*
 * Fills the static table with one PriseAndTime per row of the "DefS" Structure asset in the shared
 * bundle, in row order. With no bundle, the table is left as it was.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DefencePlatformTable
{
	public static List<PriseAndTime> table;
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("DefS", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
