/*
 * Builds a map from each ResearchType value to a list of PriseAndTime rows. Some types load a
 * ResearchData asset named after the enum member, and the rest get twelve hard-coded rows. The
 * private table field only holds the list being built.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResearchTable
{
	public static Dictionary<Assets.Scripts.PublicEnum.ResearchType, List<PriseAndTime>> tables;
    private static List<PriseAndTime> table;
    public ResearchTable()
    {

    }
    public static void InitResearchTable()
    {
		int[] Res = new int[]{0,100,100,100,100,100,100,100,100,100,100,100};
		int[] Restr = new int[]{1,1,2,2,3,3,4,4,5,5,6,6};
		int[] T = new int[]{60,60,60,60,60,60,60,60,60,60,60,60};
		int[] Bonuses = new int[]{100,110,120,130,140,150,160,170,180,190,200,100,100,100};

        tables = new Dictionary<Assets.Scripts.PublicEnum.ResearchType, List<PriseAndTime>>();
        // The loop casts i straight to ResearchType, so the enum values must run from 0 to count -
        // 1.
        for (int i = 0; i < System.Enum.GetValues(typeof(Assets.Scripts.PublicEnum.ResearchType)).Length; i++)
        {
            table = new List<PriseAndTime>();
			// This reduces to i <= 13, i in 26..31, or i >= 44. Types 14-25 and 32-43 use the
			// fixed arrays.
			if(i==0 || i<= 7 || i>7 && i<14 || i>25 && i<32 || i>43)
			{			
				// With no bundle, the type still gets an empty list.
				if (AdaptersManager.Instance().bundle != null)
				{
					ResearchData Table = AdaptersManager.Instance().bundle.LoadAsset(((Assets.Scripts.PublicEnum.ResearchType)i).ToString(), typeof(ResearchData)) as ResearchData;
					for (int ii = 0; ii < Table.param.Count; ii++)
					{
						PriseAndTime PAT = new PriseAndTime(Table.param[ii]);
						table.Add(PAT);
					}
				}
			}
			else
			{
				// Because T has 12 entries, only the first 12 of 14 bonuses are read. For example,
				// row 2 gets res 100, time 60, bonus 120 and restriction 2.
				for (int ii = 0; ii < T.Length; ii++)
				{
					PriseAndTime PAT = new PriseAndTime();
					PAT.res=Res[ii];
					PAT.time=T[ii];
					PAT.bonus=Bonuses[ii];
					PAT.restriction=Restr[ii];
					table.Add(PAT);
				}
			}
            tables.Add((Assets.Scripts.PublicEnum.ResearchType)i, table);
        }
    }
}
