/*
 * Loads the "R1S" Structure asset and turns every param row into a PriseAndTime entry in order. A
 * missing bundle leaves the current table as it is.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ResourceStore1Table
{
    public static List<PriseAndTime> table;
    static ResourceStore1Table()
    {
    }
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("R1S", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
