/*
 * Works out packs that fill storage for one of two resource kinds. GetResourcePackInfo derives a
 * pack's amount from the current capacity and stored totals read from EntityManager. CheckPack
 * uses that amount to decide whether the pack can be granted, and GetName builds its localized
 * label. ResourcePackParam carries the amount and resource kind between them.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
using I2.Loc;

public class ResourcePackInfo
{
	public ResourcePackInfo ()
	{
	}

	public static ResourcePackParam GetResourcePackInfo (ResourcePackType type)
	{
		int allRes = (int)EntityManager.GetInstance ().TotalR1Capacity;
		int allRes2 = (int)EntityManager.GetInstance ().TotalR2Capacity;
		int amount = 0;
		ResourseType resType = ResourseType.res1;

		// Pack1 and Pack2 give 10% and 50% of total capacity, truncated, so a capacity of 1234
		// gives 123 and 617. Pack3 gives the free space, which is capacity minus the stored
		// amount.
		switch (type) {
		case ResourcePackType.Res1Pack1:
			amount = (int)(allRes * 0.1f);
			resType = ResourseType.res1;
			break;
		case ResourcePackType.Res1Pack2:
			amount = (int)(allRes * 0.5f);
			resType = ResourseType.res1;
			break;
		case ResourcePackType.Res1Pack3:
			amount = allRes - (int)EntityManager.GetInstance ().TotalR1InStorages;
			resType = ResourseType.res1;
			break;
		case ResourcePackType.Res2Pack1:
			amount = (int)(allRes2 * 0.1f);
			resType = ResourseType.res2;
			break;
		case ResourcePackType.Res2Pack2:
			amount = (int)(allRes2 * 0.5f);
			resType = ResourseType.res2;
			break;
		case ResourcePackType.Res2Pack3:
			amount = allRes2 - (int)EntityManager.GetInstance ().TotalR2InStorages;
			resType = ResourseType.res2;
			break;
		}
		// A negative amount, as when stored exceeds capacity, is clamped to zero. An unmatched
		// type also yields zero of res1.
		amount = amount >= 0 ? amount : 0;
		ResourcePackParam res = new ResourcePackParam (amount, resType);
		return res;
	}

	public static bool CheckPack (ResourcePackType type)
	{
		bool possible = true;
		ResourcePackParam pack = GetResourcePackInfo (type);
		// An empty pack is never possible.
		if (pack.Amount == 0) {
			possible = false;
		}
		
		// The pack is refused when capacity minus stored minus amount is negative. For example,
		// capacity 1000, stored 700 and a 50% pack of 500 give -200, so it fails.
		if (pack.Type == 0 && EntityManager.GetInstance ().TotalR1Capacity - EntityManager.GetInstance ()._TotalR1InStorages - pack.Amount < 0) {
			possible = false;			
		}
		if (pack.Type == ResourseType.res2 && EntityManager.GetInstance ().TotalR2Capacity - EntityManager.GetInstance ()._TotalR2InStorages - pack.Amount < 0) {
			possible = false;			
		}
		return possible;
	}

	public static string GetName (ResourcePackType type)
	{
		// An unmatched type gives an empty name.
		string packName = string.Empty;
		switch (type) {
		case ResourcePackType.Res1Pack1:
			packName = ScriptLocalization.Interface.Fill_R1_storage + " 10%";
			break;
		case ResourcePackType.Res1Pack2:
			packName = ScriptLocalization.Interface.Fill_R1_storage + " 50%";
			break;
		case ResourcePackType.Res1Pack3:
			packName = ScriptLocalization.Interface.Fill_R1_storage + " 100%";
			break;
		case ResourcePackType.Res2Pack1:
			packName = ScriptLocalization.Interface.Fill_R2_storage + " 10%";
			break;
		case ResourcePackType.Res2Pack2:
			packName = ScriptLocalization.Interface.Fill_R2_storage + " 50%";
			break;
		case ResourcePackType.Res2Pack3:
			packName = ScriptLocalization.Interface.Fill_R2_storage + " 100%";
			break;
		}
		return packName;
	}
}

public class ResourcePackParam
{
	public int Amount;
	public ResourseType Type;

	public ResourcePackParam (int amount, ResourseType type)
	{
		this.Amount = amount;
		this.Type = type;
	}
}
