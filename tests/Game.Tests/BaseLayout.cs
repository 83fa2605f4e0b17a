using System.Linq;
using LitJson;
using MyClasses;
using UnityEngine;

// The part of the Base scene that the tests lay out: the adapter with the user data, the camera and HUD, the managers.
static class BaseLayout
{
    public static AdaptersManager Adapter(string userData)
    {
        AdaptersManager adapters = new GameObject("Adapter").AddComponent<AdaptersManager>();
        adapters.InitialInfo = JsonMapper.ToObject<InitialInfoAdapter>(userData);
        return adapters;
    }

    public static GameObject CameraAndHud()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFly>().enabled = false;
        GameObject hud = new GameObject("FlashGUI_QuickMenuHandler");
        hud.AddComponent<MovieClipOverlayCameraBehaviour>();
        hud.AddComponent<QuickMenuHandlerScript>().enabled = false;
        return hud;
    }

    public static BuildManager Managers()
    {
        GameObject container = new GameObject("InteractiveObjects");
        new GameObject("Research");
        GameObject managers = new GameObject("Managers");
        BuildManager buildManager = managers.AddComponent<BuildManager>();
        buildManager.InteractiveObjectsContainer = container;
        buildManager.Prefabs = new[] { "Mothership", "ShipYard", "ResBase", "ResBase2", "Storage", "Storage2", "ResearchLab", "WarfareCenter",
            "DefencePlatform", "PortalStation", "Slot1", "Slot2", "Slot3", "Slot4", "Slot5", "Slot6", "Slot7", "Slot8",
            "Resource1MapMine", "Resource2MapMine", "DefenceHangar", "TotemSlot1" }.Select(name => new GameObject(name)).ToArray();
        managers.AddComponent<Queue>();
        managers.AddComponent<ResearchManager>();
        managers.AddComponent<AchievementManager>();
        managers.AddComponent<EntityManager>();
        return buildManager;
    }
}
