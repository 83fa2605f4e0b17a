/*
 * Shows a ship-ordering popup when isVisible holds. A Fight ship category opens a panel that pairs
 * a quantity text field with ship buttons, and Light Fighter turns the typed quantity into a build
 * order sent through the inherited BuildSheep.
 */
using UnityEngine;

public class GUIShips : GenericPopup
{
    public bool button1Pressed = false;
    public bool button2Pressed = false;
    public bool button3Pressed = false;
    public bool button4Pressed = false;
    public bool button5Pressed = false;
    /// <summary>
    /// Quantity typed by the player, kept between frames; it starts at 2 and is parsed only when an
    /// order button is clicked.
    /// </summary>
    public string stringToEdit = "2";

    protected override void Start()
    {
        // Replaces the base lookup with the ShipYard object and, like GUIMain, leaves areaRect
        // unset.
        container = GameObject.Find("ShipYard");
    }

    protected override void OnGUI()
    {
        if (isVisible)
        {
            GUI.BeginGroup(new Rect(Screen.width / 5, Screen.height / 5, 800, 800));

            if (GUI.Button(new Rect(50, 50, 160, 70), "Fight \nship"))
            {
                button1Pressed = true;
                button2Pressed = false;
                button3Pressed = false;
                button4Pressed = false;
                button5Pressed = false;
            }

            if (button1Pressed)
            {
                GUI.Box(new Rect(400, 30, 280, 480), string.Empty);
                // TextField returns the edited text each frame and caps it at 25 characters.
                stringToEdit = GUI.TextField(new Rect(680, 40, 60, 60), stringToEdit, 25);
                if (GUI.Button(new Rect(420, 40, 240, 60), "Light \nFighter"))
                {
                    int amoumt;
                    // Text that is not an integer, or lies outside int range, fails TryParse and
                    // the click does nothing; for example "12" orders 12, while "abc" orders
                    // nothing.
                    if (int.TryParse(stringToEdit, out amoumt))
                    {
                        var type = Enumchic.AvailableShipTypes.LightFighter;
                        // The enum's integer value identifies the ship for pricing while its name
                        // goes into the request URL; the price's Time is truncated to int.
                        Price cena = AdaptersManager.Instance().UpgradePriceForShip((int)type, amoumt);
                        UnityEngine.Debug.Log("Time - " + cena.Time);
                        BuildSheep(type.ToString(), (int)type, amoumt, (int)cena.Time);
                    }
                }

                if (GUI.Button(new Rect(420, 120, 240, 60), "Heavy \nFighter"))
                {
                }

                if (GUI.Button(new Rect(420, 200, 240, 60), "Cruiser"))
                {
                }

                if (GUI.Button(new Rect(420, 280, 240, 60), "Battleship"))
                {
                }

                if (GUI.Button(new Rect(420, 360, 240, 60), "BattleCruiser"))
                {
                }

                if (GUI.Button(new Rect(420, 440, 240, 60), "Bomber"))
                {
                }
            }

            GUI.EndGroup();
        }
    }

}
