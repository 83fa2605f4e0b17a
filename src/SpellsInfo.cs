/*
 * Keeps static spell tables. InitSpellsInfo fills two lookups between spells and researches and
 * loads each spell's base amount and required level from the Spells asset in the AdaptersManager
 * bundle. GetSpellInfo must run after that: it scales the base amount by the bonus for the spell's
 * research level and adds a fixed reload per spell.
 */
using Assets.Scripts.PublicEnum;
using System.Collections.Generic;
using UnityEngine;

public static class SpellsInfo
{
	private static List<AllSpellsParam> paramsTables;

	public static Dictionary<SpellType, ResearchType> spellResearchIdentificator;
	public static Dictionary<ResearchType, SpellType> researchSpellIdentificator;

	public static void InitSpellsInfo ()
	{
		spellResearchIdentificator = new Dictionary<SpellType, ResearchType> ();
		spellResearchIdentificator.Add (SpellType.Damage, ResearchType.Warfare1);
		spellResearchIdentificator.Add (SpellType.Freeze, ResearchType.Warfare2);
		spellResearchIdentificator.Add (SpellType.Focus, ResearchType.Warfare3);
		spellResearchIdentificator.Add (SpellType.MassDamage, ResearchType.Warfare4);
		spellResearchIdentificator.Add (SpellType.MassFreeze, ResearchType.Warfare5);
		spellResearchIdentificator.Add (SpellType.DoubleDamage, ResearchType.Warfare6);

		// The reverse map has no Warfare6 entry, so DoubleDamage has no spell for its research
		// here.
		researchSpellIdentificator = new Dictionary<ResearchType, SpellType> ();
		researchSpellIdentificator.Add (ResearchType.Warfare1, SpellType.Damage);
		researchSpellIdentificator.Add (ResearchType.Warfare2, SpellType.Freeze);
		researchSpellIdentificator.Add (ResearchType.Warfare3, SpellType.Focus);
		researchSpellIdentificator.Add (ResearchType.Warfare4, SpellType.MassDamage);
		researchSpellIdentificator.Add (ResearchType.Warfare5, SpellType.MassFreeze);

		paramsTables = new List<AllSpellsParam> ();
		// Without a bundle the table stays empty, and later index lookups into it throw.
		if (AdaptersManager.Instance ().bundle != null) {
			SpellsData data = AdaptersManager.Instance ().bundle.LoadAsset ("Spells", typeof(SpellsData)) as SpellsData;
			AllSpellsParam info = null;
			// Rows are added in asset order. Both readers index the list by the SpellType integer
			// value, so row i must describe the spell whose value is i.
			for (int i = 0; i < data.param.Count; i++) {
				info = new AllSpellsParam (data.param [i]);
				paramsTables.Add (info);
			}
		}
	}

	public static SpellParam GetSpellInfo (SpellType spellType, Dictionary<ResearchType, int> researchsLevels)
	{

		int amount = 0;
		int deley = 1000;
		int reload = 0;
		float bonusRatio = 1f;

		// Both dictionary lookups throw KeyNotFoundException if the spell or its research level is
		// missing.
		bonusRatio = AdaptersManager.Instance ().UpgradePriceForResearchLevel (spellResearchIdentificator [spellType], researchsLevels [spellResearchIdentificator [spellType]]).bonus;

		// The bonus acts as a percentage, so a base of 200 with a bonus of 150 gives 200*150/100 =
		// 300.
		amount = (int)(paramsTables [(int)spellType].amount * bonusRatio / 100);

		// DoubleDamage keeps a reload of 0 and its scaled amount is replaced by a fixed 5000.
		switch (spellType) {
		case SpellType.Freeze:			
			reload = 5000;
			break;
		case SpellType.Damage:
			reload = 6000;
			break;
		case SpellType.Focus:
			reload = 5000;
			break;
		case SpellType.MassDamage:
			reload = 13000;
			break;
		case SpellType.MassFreeze:
			reload = 15000;
			break;
		case SpellType.DoubleDamage:
			amount = 5000;
			break;

		}

		return new SpellParam (amount, deley, reload);
	}

	public static int GetSpellRequeredLevel (SpellType spellType)
	{
		// SpellType.Null gets 100 without touching the table.
		int level = 100;
		if (spellType != SpellType.Null) {
			level = paramsTables [((int)spellType)].level;
		}
		return level;
	}
}

public class SpellParam
{
	public int amount;
	public int deley;
	public int reload;

	public SpellParam (int am, int deley, int reload)
	{
		amount = am;
		this.deley = deley;
		this.reload = reload;
	}
}

public class AllSpellsParam
{
	public int amount;
	public int level;

	public AllSpellsParam (int am, int deley)
	{
		amount = am;
		level = deley;
	}

	public AllSpellsParam (SpellsData.Param param)
	{
		amount = param.amount;
		level = param.level;
	}
}
