/*
 * Provides shield (aura) data. InitAuraInfo loads the "Totems" asset from AdaptersManager's bundle
 * into TotemParam rows, and GetAuraParam and GetAuraPrice read that list at the ShieldType's
 * integer value, so row order must follow the enum values. InitAuraInfo must run before those
 * lookups and before BoostInfo is first used, because BoostInfo's static constructor calls
 * GetAuraPrice. Names and info text come from I2 localization, and GetSpellsList hard-codes the
 * spell types listed for each shield.
 */
using UnityEngine;
using Assets.Scripts.PublicEnum;
using System.Collections.Generic;

// init shield info
public static class ShieldInfo
{
    /// <summary>
    /// Null until InitAuraInfo runs. If the bundle was missing, the list is empty and every table
    /// lookup throws an index error.
    /// </summary>
    private static List<TotemParam> paramsTables;

    public static void InitAuraInfo()
    {
        //Json configuration
        paramsTables = new List<TotemParam>();
        if (AdaptersManager.Instance().bundle != null)
        {
            // The type-filtered load plus the as-cast gives null when no TotemsData named Totems
            // exists, which would then fail at json.param.
            TotemsData json = AdaptersManager.Instance().bundle.LoadAsset("Totems", typeof(TotemsData)) as TotemsData;
            TotemParam param = null;
            // Rows are appended in asset order, so list index i serves the ShieldType whose
            // integer value is i.
            for (int i = 0; i < json.param.Count; i++)
            {
                param = new TotemParam(json.param[i]);
                paramsTables.Add(param);
            }
        }
    }

    /// <summary>
    /// Returns a pair of effect values. Shield values of 100 or more get hard-coded pairs, and
    /// lower values read effect1 and effect2 from the table row at that value. The spell type
    /// argument only matters for StoryPart10.
    /// </summary>
    public static int[] GetAuraParam(ShieldType auraType, SpellType spelltype = SpellType.Null)
    {
        // This fallback pair is kept when StoryPart10 is asked about a spell type not listed
        // below, such as the default SpellType.Null.
        int[] s = new int[] { 1, 10000 };
        int typ = (int)auraType;

        // Within this range, StoryPart10 with MassDamage or MassFreeze yields {1, 2}, and with
        // Damage, Freeze or Focus it yields {10000, 10000}. Every other shield here yields {10000,
        // 10000}, whatever the spell.
        if (typ >= 100)
        {
            switch (auraType)
            {
                case ShieldType.StoryPart10:
                    switch (spelltype)
                    {
                        case SpellType.Freeze:
                            s = new int[] { 10000, 10000 };
                            break;

                        case SpellType.Damage:
                            s = new int[] { 10000, 10000 };
                            break;

                        case SpellType.Focus:
                            s = new int[] {10000, 10000};
                            break;

                        case SpellType.MassDamage:
                            s = new int[] { 1, 2 };
                            break;

                        case SpellType.MassFreeze:
                            s = new int[] { 1, 2 };
                            break;
                    }

                    break;

                default :
                    s = new int[] { 10000, 10000 };
                    break;
            }
        }
        else
        {
            // There is no bounds check, so a value past the end of the loaded table throws
            // ArgumentOutOfRangeException.
            s = new int[] { paramsTables[typ].effect1, paramsTables[typ].effect2 };
        }

        return s;
    }

    /// <summary>
    /// Only AntiDamage and AntiFreeze get their own names, reusing the defence boost strings that
    /// BoostInfo also shows. Every other shield gets the generic shield-slot label.
    /// </summary>
    public static string GetNames(ShieldType auraType)
    {
        string text = string.Empty;
        switch (auraType)
        {
            case ShieldType.AntiDamage:
                text = I2.Loc.ScriptLocalization.Interface.boost_Defence1_name;
                break;

            case ShieldType.AntiFreeze:
                text = I2.Loc.ScriptLocalization.Interface.boost_Defence2_name;
                break;

            default:
                text =  I2.Loc.ScriptLocalization.Names_Infos.shieldSlot;
                break;
        }

        return text;
    }

    public static string GetTextInfo(ShieldType auraType)
    {
        string text = string.Empty;
        switch (auraType)
        {
            case ShieldType.AntiDamage:
                text = I2.Loc.ScriptLocalization.Interface.boost_Defence1_info;
                break;

            case ShieldType.AntiFreeze:
                text = I2.Loc.ScriptLocalization.Interface.boost_Defence2_info;
                break;

            default:
                // Unlike GetNames, this fallback is a fixed English string rather than a localized
                // one.
                text = "Shield";
                break;
        }

        return text;
    }

    /// <summary>
    /// Reads the table row at the shield's integer value, so InitAuraInfo must have loaded the
    /// table first.
    /// </summary>
    public static int GetAuraPrice(ShieldType auraType)
    {
        return  paramsTables[(int)auraType].price;
    }

    /// <summary>
    /// Builds a new list on each call. Shields whose case adds nothing, and any value without a
    /// case, return an empty list.
    /// </summary>
    internal static List<SpellType> GetSpellsList(ShieldType totemAura)
    {
       List<SpellType> spells = new List<SpellType>();

        switch (totemAura)
        {
            case ShieldType.Null:
                break;

            case ShieldType.AntiDamage:

                spells.Add(SpellType.Damage);
                spells.Add(SpellType.MassDamage);

                break;

            case ShieldType.AntiFreeze:

                spells.Add(SpellType.Freeze);
                spells.Add(SpellType.MassFreeze);

                break;

            case ShieldType.AddDamage:
                break;

            case ShieldType.HealHeath:
                break;

            case ShieldType.Magnet:
                break;

            case ShieldType.SlowEnemy:
                break;

            case ShieldType.StoryPart2:

                spells.Add(SpellType.Damage);

                break;

            case ShieldType.StoryPart4:

                spells.Add(SpellType.Damage);
                spells.Add(SpellType.MassDamage);

                break;

            case ShieldType.StoryPart6:

                spells.Add(SpellType.Damage);
                spells.Add(SpellType.MassDamage);
                spells.Add(SpellType.Freeze);

                break;

            case ShieldType.StoryPart7:

                spells.Add(SpellType.MassDamage);

                break;

            case ShieldType.StoryPart9:

                spells.Add(SpellType.MassFreeze);

                break;

            case ShieldType.StoryPart10:

                spells.Add(SpellType.Damage);
                spells.Add(SpellType.Focus);
                spells.Add(SpellType.Freeze);
                spells.Add(SpellType.MassFreeze);
                spells.Add(SpellType.MassDamage);

                break;

            case ShieldType.StoryPart12:

                spells.Add(SpellType.Damage);
                spells.Add(SpellType.MassDamage);

                break;
        }

        return spells;
    }
}


//Json
public class TotemParam
{
    /// <summary>
    /// Copies the three integer columns of one Totems row. effect1 and effect2 become the pair
    /// GetAuraParam returns for shields below 100.
    /// </summary>
    public int effect1;
    public int effect2;    
    public int price;

    public TotemParam(TotemsData.Param param)
    {
        effect1 = param.effect1;
        effect2 = param.effect2;
        price = param.price;
    }   
}
