/*
 * Converts each row of the "Spell" Structure asset in the bundle into a PriseAndTime and stores
 * them in order. With no bundle, the table is left unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.XPath;
public static class WarfareCenterTable
{
	public static List<PriseAndTime> table;
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("Spell", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
