/*
 * Fills the table from the "TSlot" Structure asset, one PriseAndTime per row and in order. It does
 * nothing when no bundle is loaded.
 */
using System.Collections.Generic;

public static class SlotTable
{
	public static List<PriseAndTime> table;
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("TSlot", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}

	}
}
