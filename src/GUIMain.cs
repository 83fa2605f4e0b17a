/*
 * Draws a category menu with Unity's immediate-mode GUI whenever isVisible holds. It shows five
 * category buttons down the left of an 800×800 group and a Hide All button; each category button
 * switches which panel of item buttons appears to the right. The buttonNPressed flags persist
 * between OnGUI calls, which is how a panel stays open after the frame its category was clicked.
 * Each category button sets its own flag and clears the other four, so the buttons leave at most
 * one panel open. Item buttons with a handler pass a scene object to CameraFly.FlyTo, found by
 * controller type under the InteractiveObjects object located in Start.
 */
using UnityEngine;

public class GUIMain : GenericPopup
{
    public bool button1Pressed = false;
    public bool button2Pressed = false;
    public bool button3Pressed = false;
    public bool button4Pressed = false;
    public bool button5Pressed = false;
    /// <summary>
    /// Taken from the main camera in Start and used by every FlyTo handler in OnGUI, so it is null
    /// until Start has run.
    /// </summary>
    private CameraFly flyCam;
    /// <summary>
    /// Set only by Hide All and cleared each time the menu block runs, so it stays true until the
    /// menu is next drawn.
    /// </summary>
    public bool hideAll = false;

    /// <summary>
    /// Holds the last answer description: the server's after each upgrade, research or ship order, or the client's
    /// own refusal.
    /// </summary>
    public static string answerDescription = string.Empty;


    protected override void Start()
    {
        // Needs a CameraFly component on the main camera; if there is none, GetComponent leaves
        // flyCam null.
        flyCam = Camera.main.GetComponent<CameraFly>();
        // Overrides the base Start without calling it, so areaRect keeps its default here and only
        // the container lookup is repeated.
        container = GameObject.Find("InteractiveObjects");
    }

    protected override void OnGUI()
    {
        isVisible = false;

        if (isVisible)
        {
            hideAll = false;
            // The group origin is a fifth of the screen in from the top-left, so at 1920×1080 it
            // starts at (384, 216); every rect below is relative to that origin.
            GUI.BeginGroup(new Rect(Screen.width / 5, Screen.height / 5, 800, 800));

            // A category button only flips flags, and its panel is drawn by the if-block that
            // follows in the same call, so a click shows the panel at once.
            if (GUI.Button(new Rect(50, 50, 160, 70), "Resource \nbuildings"))
            {
                button1Pressed = true;
                button2Pressed = false;
                button3Pressed = false;
                button4Pressed = false;
                button5Pressed = false;
            }

            if (button1Pressed)
            {
                // The box is 480 high to frame six buttons spaced 80 apart from y=40: the last
                // spans 440–500, inside the box's 30–510.
                GUI.Box(new Rect(400, 30, 280, 480), string.Empty);

                if (GUI.Button(new Rect(420, 40, 240, 60), "Metal Mine"))
                {
                    // The lookup needs a child of container carrying this controller type;
                    // GetComponentInChildren returns the first match found in that hierarchy, or
                    // null if there is none.
                    flyCam.FlyTo(container.GetComponentInChildren<ResourceBase1Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 120, 240, 60), "Crystal Mine"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<ResourceBase2Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 200, 240, 60), "Deuterium \nSynthesizer"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<ResourceBase3Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 280, 240, 60), "Metal Storage"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<Storage1Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 360, 240, 60), "Crystal Storage"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<Storage2Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 440, 240, 60), "Deytherium Storage"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<Storage3Controller>().gameObject);
                }
            }

            if (GUI.Button(new Rect(50, 130, 160, 70), "Energy"))
            {
                button1Pressed = false;
                button2Pressed = true;
                button3Pressed = false;
                button4Pressed = false;
                button5Pressed = false;
            }

            if (button2Pressed)
            {
                // This box is shorter because it holds three buttons: the last ends at 260 and the
                // box at 290.
                GUI.Box(new Rect(400, 30, 280, 260), string.Empty);

                if (GUI.Button(new Rect(420, 40, 240, 60), "Solar Plant"))
                {
                }

                if (GUI.Button(new Rect(420, 120, 240, 60), "Fusion Reactor"))
                {
                }

                GUI.Button(new Rect(420, 200, 240, 60), "Solar Satellite");
            }


            if (GUI.Button(new Rect(50, 210, 160, 70), "Facilities"))
            {
                button1Pressed = false;
                button2Pressed = false;
                button3Pressed = true;
                button4Pressed = false;
                button5Pressed = false;
            }

            if (button3Pressed)
            {
                GUI.Box(new Rect(400, 30, 280, 480), string.Empty);

                if (GUI.Button(new Rect(420, 40, 240, 60), "Robotics Factory"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<Fabric1Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 120, 240, 60), "Nanite Factory"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<Fabric2Controller>().gameObject);
                }

                if (GUI.Button(new Rect(420, 200, 240, 60), "Shipyard"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<ShipYardController>().gameObject);
                }

                if (GUI.Button(new Rect(420, 280, 240, 60), "Research Lab"))
                {
                    flyCam.FlyTo(container.GetComponentInChildren<ResearchLabController>().gameObject);
                }

                GUI.Button(new Rect(420, 360, 240, 60), "Terraformer");

                GUI.Button(new Rect(420, 440, 240, 60), "Missile Silo");
            }

            if (GUI.Button(new Rect(50, 290, 160, 70), "Defence \nstructures"))
            {
                button1Pressed = false;
                button2Pressed = false;
                button3Pressed = false;
                button4Pressed = true;
                button5Pressed = false;
            }

            if (button4Pressed)
            {
                GUI.Box(new Rect(400, 30, 280, 480), string.Empty);

                GUI.Button(new Rect(420, 40, 240, 60), "Rocket Launcher");

                GUI.Button(new Rect(420, 120, 240, 60), "Light Laser");

                GUI.Button(new Rect(420, 200, 240, 60), "Heavy Laser");

                GUI.Button(new Rect(420, 280, 240, 60), "Gauss Cannon");

                GUI.Button(new Rect(420, 360, 240, 60), "Ion Cannon");

                GUI.Button(new Rect(420, 440, 240, 60), "Plasma Turret");
            }

            if (GUI.Button(new Rect(50, 370, 160, 70), "Warfare"))
            {
                button1Pressed = false;
                button2Pressed = false;
                button3Pressed = false;
                button4Pressed = false;
                button5Pressed = true;
            }

            if (button5Pressed)
            {
                // A height of 420 fits five buttons; the last spans 360–420 and the box ends at
                // 450.
                GUI.Box(new Rect(400, 30, 280, 420), string.Empty);


                GUI.Button(new Rect(420, 40, 240, 60), "Small Shield \nDome");

                GUI.Button(new Rect(420, 120, 240, 60), "Large Shield \nDome");

                GUI.Button(new Rect(420, 200, 240, 60), "Shipyard");

                GUI.Button(new Rect(420, 280, 240, 60), "Anti-ballistic \nMissiles");

                GUI.Button(new Rect(420, 360, 240, 60), "Interplanetary \nMissiles");
            }
            // Hide All closes every panel and clears isVisible, so this block is not drawn again
            // until something sets isVisible back to true.
            if (GUI.Button(new Rect(50, 450, 160, 70), "Hide All"))
            {
                button1Pressed = false;
                button2Pressed = false;
                button3Pressed = false;
                button4Pressed = false;
                button5Pressed = false;

                isVisible = false;
                hideAll = true;
            }

            GUI.EndGroup();
        }

    }
}
