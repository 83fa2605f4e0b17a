/*
 * Holds the fixed label text for a two-level ship yard menu. Each of the four left entries
 * selects, by the same index, one row of right-menu labels and one RightMenuState.
 */
using UnityEngine;
public class ShipYardMenusLabels{

    /// <summary>
    /// Left-menu captions; the position of each caption is the index passed to getRigthLables and
    /// getRightMenuState.
    /// </summary>
    string[] leftMenuLables;

    string[][] rightMenuLables;

    RightMenuState[] rightMenuStates;

    public ShipYardMenusLabels() {
        leftMenuLables = new string[] {
            "Resource Buildings"
            , "Energy"
            , "Warfare"
            , "Facilities"
        };

        // Rows are ragged: row 0 has three labels, rows 1 and 2 have four, and row 3 has six. This
        // array and rightMenuStates must keep one entry per left label, in the same order.
        rightMenuLables = new string[4][] {
            new string[] {
                "Light F."
                , "Heavy F."
                , "Cruser"
            }
            , new string[] {
                "BattleShip"
                , "Bat.Cruser"
                , "Bomber"
                , "Destroyer"
            }
            , new string[] {
                "L.Trans"
                , "Heavy Tr."
                , "Spyship"
                , "Resycle"
            }
            , new string[] {
                "Rocket"
                , "L.Laser"
                , "H.Laser"
                , "Ion Canon"
                , "Gauss"
                , "Plasma"
            }
        };

        // Index 0 is paired with TreeButtons, 1 and 2 with FourButtons, and 3 with SixButtons, so
        // each state matches the label count of its row.
        rightMenuStates = new RightMenuState[4] {
            RightMenuState.TreeButtons
            , RightMenuState.FourButtons
            , RightMenuState.FourButtons
            , RightMenuState.SixButtons
        };
    }


    /// <summary>
    /// Any index outside 0–3 throws IndexOutOfRangeException. The inner array itself is returned,
    /// so changes a caller makes to it show up on later calls.
    /// </summary>
    public string [] getRigthLables(int currentActiveMenu) {
        return rightMenuLables[currentActiveMenu];
    }

    public string [] getLeftLables() {
        return leftMenuLables;
    }

    public RightMenuState getRightMenuState(int currentActiveMenu) {
        return rightMenuStates[currentActiveMenu];
    }

}
