/*
 * Replaces the table with one PriseAndTime per row of the "SY" Structure asset from the bundle.
 * Without a bundle, InitTable does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ShipYardTable
{
	public static List<PriseAndTime >table;
	static ShipYardTable()
	{
	}

	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("SY", typeof(Structure)) as Structure;

			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
