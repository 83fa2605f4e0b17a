// Stands in for the Unity player's demo scene "Demo" (the trailer: DemoFlashGui over CameraFlyDemo) and for "Battlefield", where
// the demo hands over: the objects, components and Inspector values the two classes find, the clips whose events they wait for.
using System;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
    public static class DemoScene
    {
        /// <summary>
        /// The camera orbits the mothership; the start panel's button flies it to the research lab (AboutObj, CameraFlyDemo.goloObj)
        /// for its close-up. The GUI object's own clips call DemoFlashGui's events: "demo" starts the countdown (StartTimer),
        /// "loadingOnBattle" (the GUI object is the loading object) loads "Battlefield" at its end (PlayBackContinue).
        /// </summary>
        public static void Layout()
        {
            // The demo plays without the tutorial: nothing in the code clears the flag that holds back the start panel and the music.
            UniverseSystemInfo.needTutor = false;
            foreach (string name in new[] { "SoundForButtons", "SoundForGui", "SoundForAll" })
            {
                Object(name, null).AddComponent<AudioSource>();
            }

            GameObject interactive = Object("InteractiveObjects", null);
            Building("Mothership", interactive, Vector3.zero);
            GameObject lab = Building("ResearchLab", interactive, new Vector3(30f, 0f, 0f));
            Building("ShipYard", interactive, new Vector3(-20f, 0f, 20f));
            Building("Storage", interactive, new Vector3(0f, 0f, -30f));

            GameObject mainCamera = Object("Main Camera", null);
            mainCamera.tag = "MainCamera";
            mainCamera.AddComponent<Camera>();
            mainCamera.AddComponent<AudioSource>();
            CameraFlyDemo fly = mainCamera.AddComponent<CameraFlyDemo>();
            fly.InteractiveObjectsContainer = interactive;
            fly.goloObj = lab;
            fly.orbitRadius = 10f;
            fly.minOrbitRadius = 5f;
            fly.maxOrbitRadius = 20f;
            fly.sensivityZoom = 1f;
            Object("goloLook", mainCamera).transform.localPosition = new Vector3(0f, 0f, 6f);

            GameObject gui = Object("FlashGUI_QuickMenuHandler", null);
            gui.AddComponent<Camera>();
            gui.AddComponent<MovieClipOverlayCameraBehaviour>();
            gui.AddComponent<AudioSource>();
            DemoFlashGui demo = gui.AddComponent<DemoFlashGui>();
            demo.AboutObj = lab;
            demo.woob = new AudioClip();
            demo.buttonClick = new AudioClip();
            demo.loadingPref = gui;
            Animation clips = gui.AddComponent<Animation>();
            clips.AddClip(Clip("demo", 60f, Event("StartTimer", 60f, 1)), "demo");
            clips.AddClip(Clip("loadingOnBattle", 2f, Event("PlayBackContinue", 2f)), "loadingOnBattle");
            clips.clip = clips.GetClip("demo");
            clips.playAutomatically = true;
        }

        /// <summary>
        /// No object of this code lives in "Battlefield": loading it ends the demo, and the host stops.
        /// </summary>
        public static void Battlefield()
        {
            Console.WriteLine("Battlefield loaded: the demo ends");
            Application.Quit();
        }

        private static GameObject Building(string name, GameObject parent, Vector3 position)
        {
            GameObject created = Object(name, parent);
            created.transform.position = position;
            created.layer = BaseScene.BuildingLayer;
            created.AddComponent<BoxCollider>();
            created.AddComponent<buildingRef>().BuildingObject = created;
            return created;
        }
    }
}
