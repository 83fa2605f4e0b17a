/*
 * Shows popup info panels for a cannon, a hangar or a totem (shield) tapped during a scout battle,
 * placing each at the tapped object's screen position on the stage shared with
 * QuickMenuHandlerScript. Start builds the three clips once and the Show and Hide methods reuse
 * them, so Start must run before any of those calls. Each Show method first hides the other two
 * panels and the ship menu, so opening one panel closes the others. Outside the three scout battle
 * types the Show methods do nothing.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.text;
using I2.Loc;
using Assets.Scripts.PublicEnum;

public class CannonAndHanngarInfoMenu : MonoBehaviour
{
    /// <summary>
    /// Looked up in Start, which replaces any value set in the inspector; its stage receives every
    /// panel.
    /// </summary>
    public QuickMenuHandlerScript fg;
    private Stage stage;
    private MovieClip cannonInfoClip;
    private bool opened = false;

    private MovieClip hangarInfoClip;
    private MovieClip totemInfoClip;
    private bool showTotemMenu;

    // Use this for initialization
    void Start () 
	{
        fg = GameObject.FindObjectOfType<QuickMenuHandlerScript>();
        if (fg == null)
        {
            Debug.LogError("Can`t find overlay behaviour ");
        }
        
        stage = fg.stage;

        opened = false;
        
        cannonInfoClip = new MovieClip(UISizeFixer.swfPath + "cannon_info");
        // Starts centred; each Show method moves the clip to the tapped object before adding it.
        cannonInfoClip.x = Screen.width / 2;
        cannonInfoClip.y = Screen.height / 2;

        // Scales against a 1536-pixel-tall reference, e.g. a 768-pixel-high screen gives 0.5. The
        // float literal keeps the division from truncating to 0 on screens shorter than 1536.
        cannonInfoClip.scaleX = Screen.height / 1536f;
        cannonInfoClip.scaleY = cannonInfoClip.scaleX;
        cannonInfoClip.looping = false;

        // Parked on frame 1 while hidden. The Hide methods return it here, so each Show replays
        // from the "start" label.
        cannonInfoClip.gotoAndStop(1);

        hangarInfoClip = new MovieClip(UISizeFixer.swfPath + "hangar_info");
        hangarInfoClip.x = Screen.width / 2;
        hangarInfoClip.y = Screen.height / 2;

        hangarInfoClip.scaleX = Screen.height / 1536f;
        hangarInfoClip.scaleY = hangarInfoClip.scaleX;
        hangarInfoClip.looping = false;

        hangarInfoClip.gotoAndStop(1);


        totemInfoClip = new MovieClip(UISizeFixer.swfPath + "shield_info");
        totemInfoClip.x = Screen.width / 2;
        totemInfoClip.y = Screen.height / 2;

        totemInfoClip.scaleX = Screen.height / 1536f;
        // Copies the cannon clip's scaleX, which holds the same Screen.height / 1536f value.
        totemInfoClip.scaleY = cannonInfoClip.scaleX;
        totemInfoClip.looping = false;

        totemInfoClip.gotoAndStop(1);
    }

    public void ShowCannonInfoClip(UnitParam cannonParam, Vector3 position, SimpleCannon cannon)
    {
        // In any other battle type the tap is ignored and nothing is shown.
        if ((BattleController.battleType == BattleController.BattleType.Scout) ||
            (BattleController.battleType == BattleController.BattleType.WormHoleScout) ||
            (BattleController.battleType == BattleController.BattleType.RevengeScout))
        {
            HideShipMenu();
            HideTotemInfoClip();
            HideHangarInfoClip();

            // Records in the scout statistics that a cannon was tapped.
            BattleController.ScoutStat.tapCannon = true;

            Camera camera = BattleController.GetInstance().menu.battleCamera;
            Vector2 point = camera.WorldToScreenPoint(position);

            cannonInfoClip.x = point.x;
            // WorldToScreenPoint measures y up from the bottom, but the stage measures it down
            // from the top, so it is flipped. On a 1080-pixel screen, point.y 300 becomes 780.
            cannonInfoClip.y = Screen.height - point.y;
            // Highlights the fleet entries for the armor type that attackToArmor maps this
            // cannon's attack type to.
            BattleController.GetInstance().menu.FleetInScout_Select(AttackArmorType.attackToArmor[cannonParam.attackType]);
            stage.addChild(cannonInfoClip);
            cannonInfoClip.gotoAndPlay("start");

            AudioListMenu.container.Play(AudioListMenu.container.open);

            cannonInfoClip.getChildByName<MovieClip>("nameText").getChildByName<TextField>("cannonName").text = CannonInfo.GetNames(cannon.cannonType);
            cannonInfoClip.getChildByName<TextField>("dps").text = cannonParam.DPS.ToString();
            cannonInfoClip.getChildByName<TextField>("hp").text = cannonParam.HP.ToString();
            cannonInfoClip.getChildByName<TextField>("targetText").text = ScriptLocalization.Interface.attack_type_parameter;
            cannonInfoClip.getChildByName<TextField>("armorType").text = ScriptLocalization.Interface.armor_type_parameter;
            // Frame labels are the enum value names, so each attack and armor type needs a
            // matching label in the clip.
            cannonInfoClip.getChildByName<MovieClip>("target1").gotoAndStop(cannonParam.attackType.ToString());
            cannonInfoClip.getChildByName<MovieClip>("defenceType").gotoAndStop(cannonParam.armorType.ToString());
        }
    }

    public void ShowTotemInfoClip(Vector3 position, ShieldType shieldType)
    {
        if ((BattleController.battleType == BattleController.BattleType.Scout) ||
            (BattleController.battleType == BattleController.BattleType.WormHoleScout) ||
            (BattleController.battleType == BattleController.BattleType.RevengeScout))
        {
            showTotemMenu = true;

            HideShipMenu();
            HideCannonInfoClip();
            HideHangarInfoClip();
            // Passes the totem object to selectionController.shipMouseUp, the same call
            // HideTotemInfoClip makes when a totem exists.
            selectionController.shipMouseUp(BattleController.GetInstance().totemObject);

            Camera camera = BattleController.GetInstance().menu.battleCamera;
            Vector2 point = camera.WorldToScreenPoint(position);
            totemInfoClip.x = point.x;
            totemInfoClip.y = Screen.height - point.y;
            stage.addChild(totemInfoClip);
            totemInfoClip.gotoAndPlay("start");

            AudioListMenu.container.Play(AudioListMenu.container.open);


            totemInfoClip.getChildByName<MovieClip>("nameText").getChildByName<TextField>("cannonName").text = ShieldInfo.GetNames(shieldType);
            totemInfoClip.getChildByName<MovieClip>("details").getChildByName<TextField>("infoText").text = ShieldInfo.GetTextInfo(shieldType);

        }
    }

    /// <summary>
    /// Reads fleet[0] through fleet[5] for slots n1 to n6, so fleet needs at least six entries.
    /// </summary>
    public void ShowHangarInfoClip(Vector3 position, int[] fleet)
    {
        Debug.Log(BattleController.battleType);
        if ((BattleController.battleType == BattleController.BattleType.Scout) ||
            (BattleController.battleType == BattleController.BattleType.WormHoleScout) ||
            (BattleController.battleType == BattleController.BattleType.RevengeScout) )
        {
            HideShipMenu();
            HideTotemInfoClip();
            HideCannonInfoClip();
            BattleController.ScoutStat.tapHangar = true;

            Camera camera = BattleController.GetInstance().menu.battleCamera;
            Vector2 point = camera.WorldToScreenPoint(position);
            hangarInfoClip.x = point.x;
            hangarInfoClip.y = Screen.height - point.y;
            stage.addChild(hangarInfoClip);
            hangarInfoClip.gotoAndPlay("start");

            AudioListMenu.container.Play(AudioListMenu.container.open);

            hangarInfoClip.getChildByName<MovieClip>("nameText").getChildByName<TextField>("txt").text = ScriptLocalization.Names_Infos.Defence_hangar_name;

            // Slot i reads research type 8 + i, so n1 uses type 8 and n6 uses type 13.
            int researchBegin = 8;
            for(int i = 0; i < 6; i++)
            {
                MovieClip n = hangarInfoClip.getChildByName<MovieClip>("n" + (i + 1));
                int researchLevel = UniverseSystemInfo.defendersResearchLevels[(ResearchType)(researchBegin + i)];

                // Only a positive count shows the slot. Zero or a negative count idles it, and its
                // research badge is left unchanged.
                if (fleet[i] > 0)
                {
                    n.gotoAndStop("show");
                    n.getChildByName<MovieClip>("unitAmount").gotoAndStop("show");
                    n.getChildByName<MovieClip>("unitAmount").getChildByName<TextField>("amount").text = fleet[i].ToString();

                    if (researchLevel > 0)
                    {
                        // Builds the label from the level, e.g. level 3 becomes "level3", so the
                        // clip needs a label for every level that can occur.
                        n.getChildByName<MovieClip>("resLevel").gotoAndStop("level" + researchLevel);
                    }
                    else
                    {
                        n.getChildByName<MovieClip>("resLevel").gotoAndStop("idle");
                    }
                }
                else
                {
                    n.gotoAndStop("idle");
                }
            }
        }
    }

    /// <summary>
    /// Also runs when the panel is not on the stage, because every other Show method calls it to
    /// close this panel.
    /// </summary>
    public void HideHangarInfoClip()
    {
        hangarInfoClip.gotoAndStop(1);
        stage.removeChild(hangarInfoClip);
    }

    public void HideTotemInfoClip()
    {
        // Skips the selection call in battles that have no totem object.
        if(BattleController.GetInstance().totemObject != null)
        {
            selectionController.shipMouseUp(BattleController.GetInstance().totemObject);
        }
        
        totemInfoClip.gotoAndStop(1);
        stage.removeChild(totemInfoClip);
    }

    /// <summary>
    /// Clears the favourite-cannon selection and resets the fleet filter to ArmorType.Null. It also
    /// idles the selected fleet info panel when there is one.
    /// </summary>
    public void HideShipMenu()
    {
        selectionController.SelectFavoriteCannons(null);
        BattleController.GetInstance().menu.FleetInScout_Select(ArmorType.Null);
        if (BattleController.GetInstance().menu.selectedFleetInfo != null) BattleController.GetInstance().menu.selectedFleetInfo.gotoAndStop("idle");
    }

    public void HideCannonInfoClip()
    {
        // Rewinding before removal means the next ShowCannonInfoClip starts the opening animation
        // from frame 1.
        cannonInfoClip.gotoAndStop(1);
        stage.removeChild(cannonInfoClip);
    }
}
