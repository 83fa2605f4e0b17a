/*
 * Converts each param row of the "MapMetallMine" Structure asset into a PriseAndTime in the static
 * table. With no bundle, the table keeps its previous value.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Resource1MapTable
{
	public static List<PriseAndTime> table;
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("MapMetallMine", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
