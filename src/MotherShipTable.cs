/*
 * Loads the "MS" Structure asset from the bundle into a new table of PriseAndTime rows in the same
 * order. The table has no initializer, so it is null until InitTable finds a bundle.
 */
using System.Collections.Generic;

public static class MotherShipTable
{
    public static List<PriseAndTime >table;
	static MotherShipTable()
    {
    }
	public static void InitTable()
	{
		if (AdaptersManager.Instance().bundle != null)
		{
			Structure Table = AdaptersManager.Instance().bundle.LoadAsset("MS", typeof(Structure)) as Structure;
			table = new List<PriseAndTime>();
			
			for (int i = 0; i < Table.param.Count; i++)
			{
				PriseAndTime PAT = new PriseAndTime(Table.param[i]);
				table.Add(PAT);
			}
		}
	}
}
