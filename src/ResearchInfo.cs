/*
 * Static lookup tables describe every research item, each table keyed by ResearchType: display
 * name, description text, a model type, a ResourseType value, an OpenningRestriction and the
 * research items listed under it. All six dictionaries carry the same 52 keys: Common1 to Common8,
 * Attack1 to Attack6 with their _1 and _2 variants, Defence1 to Defence6 with their _1 and _2
 * variants, Warfare1 to Warfare6, and Captain1 and Captain2. Static field initializers fill them
 * once, when the class is first used, and the class holds no logic of its own. Callers combine the
 * tables by looking up the same key in several of them. The Attack and Defence base items link to
 * their variants through two of the tables.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;

/// <summary>
/// Every field is public, static and not readonly, so any code can add, remove or reassign entries,
/// and every other caller sees the change for the rest of the run. Each table is filled by a
/// collection initializer, so a repeated key in any of them makes Add throw during type
/// initialization. That failure appears as a TypeInitializationException on the first use of any
/// member of the class. A new research item needs its key in all six dictionaries, because indexing
/// a table that lacks the key throws KeyNotFoundException.
/// </summary>
public static class ResearchInfo
{
    /// <summary>
    /// Display name for each research. Base items read their text from the I2 ScriptLocalization
    /// accessors only once, when the static initializer runs. The dictionary therefore keeps the
    /// language that was active at that moment and does not follow a later language switch. The _1
    /// and _2 variants use fixed English literals, which are never localized: a base name followed
    /// by one or two carets. For example, Attack3_1 is "Hornet ^" and Attack3_2 is "Hornet ^^". The
    /// Defence _2 literals use Cannon1 to Cannon6 instead of the names their _1 counterparts carry.
    /// </summary>
    public static Dictionary<ResearchType, string> Names = new Dictionary<ResearchType, string> {
		{ ResearchType.Common1, I2.Loc.ScriptLocalization.Names_Infos.Common1_R1Mine_name },
		{ ResearchType.Common2, I2.Loc.ScriptLocalization.Names_Infos.Common2_R2Mine_name },
		{ ResearchType.Common3, I2.Loc.ScriptLocalization.Names_Infos.Common3_R1Stor_name },
		{ ResearchType.Common4, I2.Loc.ScriptLocalization.Names_Infos.Common4_R2Stor_name },
		{ ResearchType.Common5, I2.Loc.ScriptLocalization.Names_Infos.Common5_vault_name },
		{ ResearchType.Common6, I2.Loc.ScriptLocalization.Names_Infos.Common6_R1Planets_name },
		{ ResearchType.Common7, I2.Loc.ScriptLocalization.Names_Infos.Common7_R2Planets_name },
		{ ResearchType.Common8, I2.Loc.ScriptLocalization.Names_Infos.Common8_Scan_name },

		{ ResearchType.Attack1, I2.Loc.ScriptLocalization.Names_Infos.Ship1_name },
		{ ResearchType.Attack2, I2.Loc.ScriptLocalization.Names_Infos.Ship2_name },
		{ ResearchType.Attack3, I2.Loc.ScriptLocalization.Names_Infos.Ship3_name },
		{ ResearchType.Attack4, I2.Loc.ScriptLocalization.Names_Infos.Ship4_name },
		{ ResearchType.Attack5, I2.Loc.ScriptLocalization.Names_Infos.Ship5_name },
		{ ResearchType.Attack6, I2.Loc.ScriptLocalization.Names_Infos.Ship6_name },
		{ ResearchType.Attack1_1, "Drone ^" },
		{ ResearchType.Attack2_1, "Monk ^" },
		{ ResearchType.Attack3_1, "Hornet ^" },
		{ ResearchType.Attack4_1, "Skeleton ^" },
		{ ResearchType.Attack5_1, "Hammer ^" },
		{ ResearchType.Attack6_1, "Space Devil ^" },
		{ ResearchType.Attack1_2, "Drone ^^" },
		{ ResearchType.Attack2_2, "Monk ^^" },
		{ ResearchType.Attack3_2, "Hornet ^^" },
		{ ResearchType.Attack4_2, "Skeleton ^^" },
		{ ResearchType.Attack5_2, "Hammer ^^" },
		{ ResearchType.Attack6_2, "Space Devil ^^" },

		{ ResearchType.Defence1, I2.Loc.ScriptLocalization.Names_Infos.Cannon1_name },
		{ ResearchType.Defence2, I2.Loc.ScriptLocalization.Names_Infos.Cannon2_name },
		{ ResearchType.Defence3, I2.Loc.ScriptLocalization.Names_Infos.Cannon3_name },
		{ ResearchType.Defence4, I2.Loc.ScriptLocalization.Names_Infos.Cannon4_name },
		{ ResearchType.Defence5, I2.Loc.ScriptLocalization.Names_Infos.Cannon5_name },
		{ ResearchType.Defence6, I2.Loc.ScriptLocalization.Names_Infos.Cannon6_name },
		{ ResearchType.Defence1_1, "Plasma Cannon ^" },
		{ ResearchType.Defence2_1, "Gauss Cannon ^" },
		{ ResearchType.Defence3_1, "Photon Cannon ^" },
		{ ResearchType.Defence4_1, "Rocket Cannon ^" },
		{ ResearchType.Defence5_1, "Ion Cannon ^" },
		{ ResearchType.Defence6_1, "Black Hole Generator ^" },
		{ ResearchType.Defence1_2, "Cannon1 ^^" },
		{ ResearchType.Defence2_2, "Cannon2 ^^" },
		{ ResearchType.Defence3_2, "Cannon3 ^^" },
		{ ResearchType.Defence4_2, "Cannon4 ^^" },
		{ ResearchType.Defence5_2, "Cannon5 ^^" },
		{ ResearchType.Defence6_2, "Cannon6 ^^" },

		{ ResearchType.Warfare1, I2.Loc.ScriptLocalization.Names_Infos.Spell1_name },
		{ ResearchType.Warfare2, I2.Loc.ScriptLocalization.Names_Infos.Spell2_name },
		{ ResearchType.Warfare3, I2.Loc.ScriptLocalization.Names_Infos.Spell3_name },
		{ ResearchType.Warfare4, I2.Loc.ScriptLocalization.Names_Infos.Spell4_name },
		{ ResearchType.Warfare5, I2.Loc.ScriptLocalization.Names_Infos.Spell5_name },
		{ ResearchType.Warfare6, I2.Loc.ScriptLocalization.Names_Infos.Spell6_name },

		{ ResearchType.Captain1, I2.Loc.ScriptLocalization.Names_Infos.Captain1_name },
	    { ResearchType.Captain2, I2.Loc.ScriptLocalization.Names_Infos.Captain2_name }
	};

    /// <summary>
    /// Description text for each research, built the same way as Names. Each base item copies its
    /// matching _info localization string once, at type initialization, so a later language change
    /// leaves the stored text as it was. All twenty-four Attack and Defence _1 and _2 variants
    /// share one fixed literal, so a screen showing a variant's description gets identical text for
    /// each of them. Keep the key set equal to the one in Names, so code that reads both tables for
    /// one research never hits a missing key.
    /// </summary>
    public static Dictionary<ResearchType, string> Descriptions = new Dictionary<ResearchType, string>
    {
		{ ResearchType.Common1, I2.Loc.ScriptLocalization.Names_Infos.Common1_R1Mine_info },
		{ ResearchType.Common2, I2.Loc.ScriptLocalization.Names_Infos.Common2_R2Mine_info },
		{ ResearchType.Common3, I2.Loc.ScriptLocalization.Names_Infos.Common3_R1Stor_info },
		{ ResearchType.Common4, I2.Loc.ScriptLocalization.Names_Infos.Common4_R2Stor_info },
		{ ResearchType.Common5, I2.Loc.ScriptLocalization.Names_Infos.Common5_vault_info },
		{ ResearchType.Common6, I2.Loc.ScriptLocalization.Names_Infos.Common6_R1Planets_info },
		{ ResearchType.Common7, I2.Loc.ScriptLocalization.Names_Infos.Common7_R2Planets_info },
		{ ResearchType.Common8, I2.Loc.ScriptLocalization.Names_Infos.Common8_Scan_info },

		{ ResearchType.Attack1, I2.Loc.ScriptLocalization.Names_Infos.Ship1_info },
		{ ResearchType.Attack2, I2.Loc.ScriptLocalization.Names_Infos.Ship2_info },
		{ ResearchType.Attack3, I2.Loc.ScriptLocalization.Names_Infos.Ship3_info },
		{ ResearchType.Attack4, I2.Loc.ScriptLocalization.Names_Infos.Ship4_info },
		{ ResearchType.Attack5, I2.Loc.ScriptLocalization.Names_Infos.Ship5_info },
		{ ResearchType.Attack6, I2.Loc.ScriptLocalization.Names_Infos.Ship6_info },
		{ ResearchType.Attack1_1, "Research Description" },
	    { ResearchType.Attack2_1, "Research Description" },
	    { ResearchType.Attack3_1, "Research Description" },
	    { ResearchType.Attack4_1, "Research Description" },
	    { ResearchType.Attack5_1, "Research Description" },
	    { ResearchType.Attack6_1, "Research Description" },
	    { ResearchType.Attack1_2, "Research Description" },
	    { ResearchType.Attack2_2, "Research Description" },
	    { ResearchType.Attack3_2, "Research Description" },
	    { ResearchType.Attack4_2, "Research Description" },
	    { ResearchType.Attack5_2, "Research Description" },
	    { ResearchType.Attack6_2, "Research Description" },

		{ ResearchType.Defence1, I2.Loc.ScriptLocalization.Names_Infos.Cannon1_info },
		{ ResearchType.Defence2, I2.Loc.ScriptLocalization.Names_Infos.Cannon2_info },
		{ ResearchType.Defence3, I2.Loc.ScriptLocalization.Names_Infos.Cannon3_info },
		{ ResearchType.Defence4, I2.Loc.ScriptLocalization.Names_Infos.Cannon4_info },
		{ ResearchType.Defence5, I2.Loc.ScriptLocalization.Names_Infos.Cannon5_info },
		{ ResearchType.Defence6, I2.Loc.ScriptLocalization.Names_Infos.Cannon6_info },
		{ ResearchType.Defence1_1, "Research Description" },
	    { ResearchType.Defence2_1, "Research Description" },
	    { ResearchType.Defence3_1, "Research Description" },
	    { ResearchType.Defence4_1, "Research Description" },
	    { ResearchType.Defence5_1, "Research Description" },
	    { ResearchType.Defence6_1, "Research Description" },
	    { ResearchType.Defence1_2, "Research Description" },
	    { ResearchType.Defence2_2, "Research Description" },
	    { ResearchType.Defence3_2, "Research Description" },
	    { ResearchType.Defence4_2, "Research Description" },
	    { ResearchType.Defence5_2, "Research Description" },
	    { ResearchType.Defence6_2, "Research Description" },

		{ ResearchType.Warfare1, I2.Loc.ScriptLocalization.Names_Infos.Spell1_info },
		{ ResearchType.Warfare2, I2.Loc.ScriptLocalization.Names_Infos.Spell2_info },
		{ ResearchType.Warfare3, I2.Loc.ScriptLocalization.Names_Infos.Spell3_info },
		{ ResearchType.Warfare4, I2.Loc.ScriptLocalization.Names_Infos.Spell4_info },
		{ ResearchType.Warfare5, I2.Loc.ScriptLocalization.Names_Infos.Spell5_info },
		{ ResearchType.Warfare6, I2.Loc.ScriptLocalization.Names_Infos.Spell6_info },

		{ ResearchType.Captain1, I2.Loc.ScriptLocalization.Names_Infos.Captain1_info },
	    { ResearchType.Captain2, I2.Loc.ScriptLocalization.Names_Infos.Captain2_info }
    };

    /// <summary>
    /// Maps each research to a System.Type. Each of the 52 entries holds
    /// typeof(AbstractCivilUpgrades), including the attack, defence, warfare and captain items, so
    /// any code that branches on this value treats them all alike. The table stores Type objects
    /// only and creates no instances. A new item still needs an entry here, even if it repeats the
    /// same type, or a lookup by its key throws.
    /// </summary>
    public static Dictionary<ResearchType, Type> ModelType = new Dictionary<ResearchType, Type>()
	{
		{ ResearchType.Common1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common3, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common4, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common5, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common6, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common7, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Common8, typeof (AbstractCivilUpgrades) },

		{ ResearchType.Attack1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack3, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack4, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack5, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack6, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack1_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack2_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack3_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack4_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack5_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack6_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack1_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack2_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack3_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack4_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack5_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Attack6_2, typeof (AbstractCivilUpgrades) },

		{ ResearchType.Defence1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence3, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence4, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence5, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence6, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence1_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence2_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence3_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence4_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence5_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence6_1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence1_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence2_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence3_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence4_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence5_2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Defence6_2, typeof (AbstractCivilUpgrades) },

		{ ResearchType.Warfare1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Warfare2, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Warfare3, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Warfare4, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Warfare5, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Warfare6, typeof (AbstractCivilUpgrades) },

		{ ResearchType.Captain1, typeof (AbstractCivilUpgrades) },
		{ ResearchType.Captain2, typeof (AbstractCivilUpgrades) }
    };

    /// <summary>
    /// The ResourseType value for each research, res1 or res2. Every Attack entry (variants
    /// included), every Warfare entry and both Captain entries use res2, and every Defence entry
    /// (variants included) uses res1. The Common items are mixed: Common1, Common3 and Common6 use
    /// res2, while Common2, Common4, Common5, Common7 and Common8 use res1. A variant never falls
    /// back to its base item here, since each key carries its own value. Changing a base entry
    /// therefore leaves its _1 and _2 entries unchanged.
    /// </summary>
    public static Dictionary<ResearchType, ResourseType> resType = new Dictionary<ResearchType, ResourseType>
    {
        {ResearchType.Common1, ResourseType.res2},
		{ ResearchType.Common2, ResourseType.res1 },
		{ ResearchType.Common3, ResourseType.res2 },
        {ResearchType.Common4, ResourseType.res1},
        {ResearchType.Common5, ResourseType.res1},
		{ ResearchType.Common6, ResourseType.res2 },
		{ ResearchType.Common7, ResourseType.res1 },
		{ ResearchType.Common8, ResourseType.res1 },

		{ ResearchType.Attack1, ResourseType.res2 },
		{ ResearchType.Attack2, ResourseType.res2 },
		{ ResearchType.Attack3, ResourseType.res2 },
		{ ResearchType.Attack4, ResourseType.res2 },
		{ ResearchType.Attack5, ResourseType.res2 },
		{ ResearchType.Attack6, ResourseType.res2 },
		{ ResearchType.Attack1_1, ResourseType.res2 },
		{ ResearchType.Attack2_1, ResourseType.res2 },
		{ ResearchType.Attack3_1, ResourseType.res2 },
		{ ResearchType.Attack4_1, ResourseType.res2 },
		{ ResearchType.Attack5_1, ResourseType.res2 },
		{ ResearchType.Attack6_1, ResourseType.res2 },
		{ ResearchType.Attack1_2, ResourseType.res2 },
		{ ResearchType.Attack2_2, ResourseType.res2 },
		{ ResearchType.Attack3_2, ResourseType.res2 },
		{ ResearchType.Attack4_2, ResourseType.res2 },
		{ ResearchType.Attack5_2, ResourseType.res2 },
		{ ResearchType.Attack6_2, ResourseType.res2 },

		{ ResearchType.Defence1, ResourseType.res1 },
		{ ResearchType.Defence2, ResourseType.res1 },
		{ ResearchType.Defence3, ResourseType.res1 },
		{ ResearchType.Defence4, ResourseType.res1 },
		{ ResearchType.Defence5, ResourseType.res1 },
		{ ResearchType.Defence6, ResourseType.res1 },
		{ ResearchType.Defence1_1, ResourseType.res1 },
		{ ResearchType.Defence2_1, ResourseType.res1 },
		{ ResearchType.Defence3_1, ResourseType.res1 },
		{ ResearchType.Defence4_1, ResourseType.res1 },
		{ ResearchType.Defence5_1, ResourseType.res1 },
		{ ResearchType.Defence6_1, ResourseType.res1 },
		{ ResearchType.Defence1_2, ResourseType.res1 },
		{ ResearchType.Defence2_2, ResourseType.res1 },
		{ ResearchType.Defence3_2, ResourseType.res1 },
		{ ResearchType.Defence4_2, ResourseType.res1 },
		{ ResearchType.Defence5_2, ResourseType.res1 },
		{ ResearchType.Defence6_2, ResourseType.res1 },

		{ ResearchType.Warfare1,     ResourseType.res2 },
		{ ResearchType.Warfare2,     ResourseType.res2 },
		{ ResearchType.Warfare3,     ResourseType.res2 },
		{ ResearchType.Warfare4,     ResourseType.res2 },
		{ ResearchType.Warfare5,     ResourseType.res2 },
		{ ResearchType.Warfare6,     ResourseType.res2 },

		{ ResearchType.Captain1,     ResourseType.res2 },
		{ ResearchType.Captain2,     ResourseType.res2 }
    };

	/// <summary>
	/// The OpenningRestriction for each research, built with one of two constructor forms. Base
	/// items pass a controller Type and a number: MainShipController with 1 for most Common items
	/// and 4 for both Captain items, and Storage1Controller or Storage2Controller for Common3 and
	/// Common4. Attack uses ShipYardController (1, 3, 7, 9, 13, 15), Defence uses
	/// AbstractSlotController (1, 2, 4, 9, 11, 15) and Warfare uses WarfareCenterController.
	/// Variants pass their base ResearchType and 100 instead, so Attack4_1 and Attack4_2 both name
	/// Attack4. The Warfare numbers run 1, 2, 5, 3, 6, 8, so they do not rise with the key's
	/// suffix.
	/// </summary>
	public static Dictionary<ResearchType, OpenningRestriction> additionalRestriction = new Dictionary<ResearchType, OpenningRestriction>
	{
		{ResearchType.Common1,
			new OpenningRestriction(typeof (MainShipController), 1)},
		{ResearchType.Common2,
			new OpenningRestriction(typeof (MainShipController), 1)},
		{ResearchType.Common3,
			new OpenningRestriction(typeof (Storage1Controller), 1)},
		{ResearchType.Common4,
			new OpenningRestriction(typeof (Storage2Controller), 1)},
		{ResearchType.Common5,
			new OpenningRestriction(typeof (MainShipController), 1)},
		{ResearchType.Common6,
			new OpenningRestriction(typeof (MainShipController), 1)},
		{ResearchType.Common7,
			new OpenningRestriction(typeof (MainShipController), 1)},
		{ResearchType.Common8,
			new OpenningRestriction(typeof (MainShipController), 1)},
    
        {ResearchType.Attack1,
			new OpenningRestriction(typeof (ShipYardController), 1)},
		{ResearchType.Attack2,
			new OpenningRestriction(typeof (ShipYardController), 3)},
		{ResearchType.Attack3,
			new OpenningRestriction(typeof (ShipYardController), 7)},
		{ResearchType.Attack4,
			new OpenningRestriction(typeof (ShipYardController), 9)},
		{ResearchType.Attack5,
			new OpenningRestriction(typeof (ShipYardController), 13)},
		{ResearchType.Attack6,
			new OpenningRestriction(typeof (ShipYardController), 15)},
		{ResearchType.Attack1_1,
			new OpenningRestriction(ResearchType.Attack1, 100)},
		{ResearchType.Attack2_1,
			new OpenningRestriction(ResearchType.Attack2, 100)},
		{ResearchType.Attack3_1,
			new OpenningRestriction(ResearchType.Attack3, 100)},
		{ResearchType.Attack4_1,
			new OpenningRestriction(ResearchType.Attack4, 100)},
		{ResearchType.Attack5_1,
			new OpenningRestriction(ResearchType.Attack5, 100)},
		{ResearchType.Attack6_1,
			new OpenningRestriction(ResearchType.Attack6, 100)},
		{ResearchType.Attack1_2,
			new OpenningRestriction(ResearchType.Attack1, 100)},
		{ResearchType.Attack2_2,
			new OpenningRestriction(ResearchType.Attack2, 100)},
		{ResearchType.Attack3_2,
			new OpenningRestriction(ResearchType.Attack3, 100)},
		{ResearchType.Attack4_2,
			new OpenningRestriction(ResearchType.Attack4, 100)},
		{ResearchType.Attack5_2,
			new OpenningRestriction(ResearchType.Attack5, 100)},
		{ResearchType.Attack6_2,
			new OpenningRestriction(ResearchType.Attack6, 100)},

		{ResearchType.Defence1,
			new OpenningRestriction(typeof (AbstractSlotController), 1)},
		{ResearchType.Defence2,
			new OpenningRestriction(typeof (AbstractSlotController), 2)},
        {ResearchType.Defence3,
			new OpenningRestriction(typeof (AbstractSlotController), 4)},
		{ResearchType.Defence4,
			new OpenningRestriction(typeof (AbstractSlotController), 9)},
		{ResearchType.Defence5,
			new OpenningRestriction(typeof (AbstractSlotController), 11)},
		{ResearchType.Defence6,
			new OpenningRestriction(typeof (AbstractSlotController), 15)},
		{ResearchType.Defence1_1,
			new OpenningRestriction(ResearchType.Defence1, 100)},
		{ResearchType.Defence2_1,
			new OpenningRestriction(ResearchType.Defence2, 100)},
		{ResearchType.Defence3_1,
			new OpenningRestriction(ResearchType.Defence3, 100)},
		{ResearchType.Defence4_1,
			new OpenningRestriction(ResearchType.Defence4, 100)},
		{ResearchType.Defence5_1,
			new OpenningRestriction(ResearchType.Defence5, 100)},
		{ResearchType.Defence6_1,
			new OpenningRestriction(ResearchType.Defence6, 100)},
		{ResearchType.Defence1_2,
			new OpenningRestriction(ResearchType.Defence1, 100)},
		{ResearchType.Defence2_2,
			new OpenningRestriction(ResearchType.Defence2, 100)},
		{ResearchType.Defence3_2,
			new OpenningRestriction(ResearchType.Defence3, 100)},
		{ResearchType.Defence4_2,
			new OpenningRestriction(ResearchType.Defence4, 100)},
		{ResearchType.Defence5_2,
			new OpenningRestriction(ResearchType.Defence5, 100)},
		{ResearchType.Defence6_2,
			new OpenningRestriction(ResearchType.Defence6, 100)},
    
		{ResearchType.Warfare1,
			new OpenningRestriction(typeof (WarfareCenterController), 1)},
		{ResearchType.Warfare2,
			new OpenningRestriction(typeof (WarfareCenterController), 2)},
		{ResearchType.Warfare3,
			new OpenningRestriction(typeof (WarfareCenterController), 5)},
		{ResearchType.Warfare4,
			new OpenningRestriction(typeof (WarfareCenterController), 3)},
		{ResearchType.Warfare5,
			new OpenningRestriction(typeof (WarfareCenterController), 6)},
		{ResearchType.Warfare6,
			new OpenningRestriction(typeof (WarfareCenterController), 8)},

		{ResearchType.Captain1,
			new OpenningRestriction(typeof (MainShipController), 4)},
		{ResearchType.Captain2,
			new OpenningRestriction(typeof (MainShipController), 4)}
	};

    /// <summary>
    /// Research keys listed under each research, the reverse of the variant links in
    /// additionalRestriction. Each Attack and Defence base item lists exactly its own _1 and _2
    /// variants, and those variants name that same base in their restriction. All other entries,
    /// the variants included, hold an empty array, so callers can iterate the result without a null
    /// check and the chain ends after one step. A new variant must be listed here under its base
    /// and given a restriction that names that base, or the two tables disagree.
    /// </summary>
    public static Dictionary<ResearchType, ResearchType[]> unlockedResearch = new Dictionary<ResearchType, ResearchType[]>()
    {
        {ResearchType.Common1, new ResearchType[]{}},
        {ResearchType.Common2, new ResearchType[]{}},
        {ResearchType.Common3, new ResearchType[]{}},
        {ResearchType.Common4, new ResearchType[]{}},
        {ResearchType.Common5, new ResearchType[]{}},
        {ResearchType.Common6, new ResearchType[]{}},
        {ResearchType.Common7, new ResearchType[]{}},
        {ResearchType.Common8, new ResearchType[]{}},  

        {ResearchType.Attack1, new ResearchType[]{ResearchType.Attack1_1, ResearchType.Attack1_2}},
        {ResearchType.Attack2, new ResearchType[]{ResearchType.Attack2_1, ResearchType.Attack2_2}},
        {ResearchType.Attack3, new ResearchType[]{ResearchType.Attack3_1, ResearchType.Attack3_2}},
        {ResearchType.Attack4, new ResearchType[]{ResearchType.Attack4_1, ResearchType.Attack4_2}},
        {ResearchType.Attack5, new ResearchType[]{ResearchType.Attack5_1, ResearchType.Attack5_2}},
        {ResearchType.Attack6, new ResearchType[]{ResearchType.Attack6_1, ResearchType.Attack6_2}},
        {ResearchType.Attack1_1, new ResearchType[]{}},
        {ResearchType.Attack2_1, new ResearchType[]{}},
        {ResearchType.Attack3_1, new ResearchType[]{}},
        {ResearchType.Attack4_1, new ResearchType[]{}},
        {ResearchType.Attack5_1, new ResearchType[]{}},
        {ResearchType.Attack6_1, new ResearchType[]{}},
        {ResearchType.Attack1_2, new ResearchType[]{}},
        {ResearchType.Attack2_2, new ResearchType[]{}},
        {ResearchType.Attack3_2, new ResearchType[]{}},
        {ResearchType.Attack4_2, new ResearchType[]{}},
        {ResearchType.Attack5_2, new ResearchType[]{}},
        {ResearchType.Attack6_2, new ResearchType[]{}},

        {ResearchType.Defence1, new ResearchType[]{ResearchType.Defence1_1, ResearchType.Defence1_2}},
        {ResearchType.Defence2, new ResearchType[]{ResearchType.Defence2_1, ResearchType.Defence2_2}},
        {ResearchType.Defence3, new ResearchType[]{ResearchType.Defence3_1, ResearchType.Defence3_2}},
        {ResearchType.Defence4, new ResearchType[]{ResearchType.Defence4_1, ResearchType.Defence4_2}},
        {ResearchType.Defence5, new ResearchType[]{ResearchType.Defence5_1, ResearchType.Defence5_2}},
        {ResearchType.Defence6, new ResearchType[]{ResearchType.Defence6_1, ResearchType.Defence6_2}},
        {ResearchType.Defence1_1, new ResearchType[]{}},
        {ResearchType.Defence2_1, new ResearchType[]{}},
        {ResearchType.Defence3_1, new ResearchType[]{}},
        {ResearchType.Defence4_1, new ResearchType[]{}},
        {ResearchType.Defence5_1, new ResearchType[]{}},
        {ResearchType.Defence6_1, new ResearchType[]{}},
        {ResearchType.Defence1_2, new ResearchType[]{}},
        {ResearchType.Defence2_2, new ResearchType[]{}},
        {ResearchType.Defence3_2, new ResearchType[]{}},
        {ResearchType.Defence4_2, new ResearchType[]{}},
        {ResearchType.Defence5_2, new ResearchType[]{}},
        {ResearchType.Defence6_2, new ResearchType[]{}},

        {ResearchType.Warfare1, new ResearchType[]{}},
        {ResearchType.Warfare2, new ResearchType[]{}},
        {ResearchType.Warfare3, new ResearchType[]{}},
        {ResearchType.Warfare4, new ResearchType[]{}},
        {ResearchType.Warfare5, new ResearchType[]{}},
        {ResearchType.Warfare6, new ResearchType[]{}},

        {ResearchType.Captain1, new ResearchType[]{}},
        {ResearchType.Captain2, new ResearchType[]{}}
    };
}
