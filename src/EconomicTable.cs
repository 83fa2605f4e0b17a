/*
 * Static holder for an int-keyed list of PriseAndTime rows and a float multiplier that starts at
 * 0.
 */
using System.Collections.Generic;

public static class EconomicTable
{
	public static List<KeyValuePair<int, PriseAndTime>> table;
    public static float res2multiplier = 0f;
}
