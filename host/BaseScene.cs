// Stands in for the Unity player's scene "Base": the base, its building prefabs, the camera rig and HUD, the managers, the
// galaxy map and the battle part, laid out with the components and Inspector values the game reads, blank art in place.
using System.Collections.Generic;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using BattleEnvironment;
using DataLayer;
using GlobalMap;
using MyClasses;
using UnityEngine;
using static Host.Scenes;

namespace Host
{
    /// <summary>
    /// Builds the base scene's objects in code through Object, which comes from the statically
    /// imported Scenes. Finished prefabs go through EngineHost.Prefab, and objects the game loads
    /// by path go through EngineHost.AddResource. Layout and Resources are the two public entry
    /// points; the private helpers only wire fields and children that those two need.
    /// </summary>
    public static class BaseScene
    {
        /// <summary>
        /// Each layer below is also turned into a mask as 1 &lt;&lt; layer. Buildings' tap
        /// colliders sit on layer 15, whose mask is 32768.
        /// </summary>
        public const int BuildingLayer = 15;
        /// <summary>
        /// The map objects' layer; its mask is 1 &lt;&lt; 9 = 512, given to both the map handler
        /// and the planet menu.
        /// </summary>
        public const int MapLayer = 9;
        /// <summary>
        /// Battle units and hangars share this layer, so the controller's cannon mask (1 &lt;&lt;
        /// 12 = 4096) covers ships, cannons and hangars alike.
        /// </summary>
        public const int CannonLayer = 12;
        /// <summary>
        /// Totems get their own layer and mask (1 &lt;&lt; 14 = 16384), kept apart from the cannon
        /// mask.
        /// </summary>
        public const int TotemLayer = 14;

        /// <summary>
        /// The order decides each prefab's index in BuildingManager's array and its grid place in
        /// BuildingPrefabs. It also decides which names get a "start switchState" timeline in
        /// MenuTimelines: the 13 names that are neither Slot1..Slot8 nor TotemSlot1.
        /// </summary>
        private static readonly string[] buildings =
        {
            "Mothership", "ShipYard", "ResBase", "ResBase2", "Storage", "Storage2", "ResearchLab", "WarfareCenter", "DefencePlatform",
            "PortalStation", "Slot1", "Slot2", "Slot3", "Slot4", "Slot5", "Slot6", "Slot7", "Slot8", "Resource1MapMine",
            "Resource2MapMine", "DefenceHangar", "TotemSlot1"
        };

        /// <summary>
        /// These strings must equal public field names of the hologram containers. Holograms looks
        /// each one up with GetField, so a missing field gives null there and SetValue throws.
        /// </summary>
        private static readonly string[] shipTypes = { "Light1", "Light2", "Light3", "Heavy1", "Heavy2", "Heavy3" };

        /// <summary>
        /// Creation order is the order of Awake and of Start: the base is built (BuildManager, EntityManager) before the camera
        /// centres on the mothership, the camera before the building menu, the menu before the HUD.
        /// </summary>
        public static void Layout()
        {
            // Parent of the camera points, the overview point and target, and the effect planet.
            // It is also handed to the battle menu.
            GameObject baseScenePart = Object("BaseScenePart", null);
            // One container is shared by BuildManager and CameraFly, and it also holds the
            // CannonContainer.
            GameObject interactive = Object("InteractiveObjects", null);
            // The menu timelines are registered before any component is created, so every menu
            // below finds its labels already in place.
            MenuTimelines();
            // Six inactive prefabs with no components, named SlotCannon1 to SlotCannon6.
            Object("CannonContainer", interactive).AddComponent<CannonContainer>().CannonPref = Prefabs("SlotCannon", 6);
            Object("Research", null);
            Object("ShipYard", null);
            Object("shipPoint", baseScenePart);
            Object("SoundForGui", null).AddComponent<AudioSource>();
            Object("SoundForButtons", null).AddComponent<AudioSource>();

            // All manager components live on this one object. Their AddComponent order is the
            // creation order the Layout summary relies on: BuildManager comes first and
            // EntityManager after it.
            GameObject managers = Object("Managers", null);
            BuildManager buildManager = managers.AddComponent<BuildManager>();
            buildManager.InteractiveObjectsContainer = interactive;
            // The returned array is in the order of the buildings array, so index 0 is Mothership
            // and index 21 is TotemSlot1.
            buildManager.Prefabs = BuildingPrefabs();
            managers.AddComponent<Queue>();
            managers.AddComponent<ResearchManager>();
            managers.AddComponent<AchievementManager>();
            managers.AddComponent<EntityManager>();
            TutorialBuildingManager tutorial = managers.AddComponent<TutorialBuildingManager>();
            tutorial.tutorMenuShowSounds = new[] { new AudioClip() };
            ShopManager shop = managers.AddComponent<ShopManager>();
            managers.AddComponent<NewItemManager>();
            LeaderBoardsManger leaderBoards = managers.AddComponent<LeaderBoardsManger>();
            EffectManager effects = managers.AddComponent<EffectManager>();
            // Sixteen entries, each a default Color32.
            effects.planetColors = new Color32[16];
            effects.planet = Object("EffectPlanet", baseScenePart);
            effects.planet.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            effects.mainPlanet = new Texture2D();
            effects.secondaryPlanets = new GameObject[0];
            // Each audio list type gets its own object named after the type's Name. The
            // AudioSource goes on before the list component, so the list finds a source beside it.
            foreach (System.Type list in new[] { typeof(AudioListSystem), typeof(AudioListButton), typeof(AudioListMenu), typeof(AudioListCamera), typeof(AudioListFon) })
            {
                GameObject sound = Object(list.Name, null);
                sound.AddComponent<AudioSource>();
                sound.AddComponent(list);
            }
            // This lookup works only because the loop above names each object by its type's Name;
            // renaming that object would make Find return null here.
            GameObject.Find("AudioListMenu").GetComponent<AudioListMenu>().open = new List<AudioClip>();

            // Tagged MainCamera. The battle camera carries the same tag but stays disabled until a
            // battle.
            GameObject mainCamera = Object("Main Camera", null);
            mainCamera.tag = "MainCamera";
            // This Camera is later passed to Battle and becomes the battle menu's mainCamera.
            Camera camera = mainCamera.AddComponent<Camera>();
            CameraFly fly = mainCamera.AddComponent<CameraFly>();
            fly.InteractiveObjectsContainer = interactive;
            fly.far = Object("Far", baseScenePart).transform;
            fly.flyTime = 1f;
            // The starting orbit of 10 lies inside the zoom range set by the next two values, 5 to
            // 20.
            fly.orbitRadius = 10f;
            fly.minOrbitRadius = 5f;
            fly.maxOrbitRadius = 20f;
            fly.sensivity = 1f;
            fly.damping = 5f;
            // the pinch's change of finger distance is divided by the screen width and scaled by the frame time: a pinch over
            // half the screen zooms by about 10
            fly.sensivityZoom = 500f;
            fly.camPosShiftMenu = 1f;
            fly.timeHideMenu = 0.5f;
            fly.speedHideMenu = 1f;
            // Gives the manage-camera component three fixed target points under the base part.
            animManageCamera manage = mainCamera.AddComponent<animManageCamera>();
            manage.allTrans = Object("AllPoint", baseScenePart).transform;
            manage.manageTrans = Object("ManagePoint", baseScenePart).transform;
            manage.combPos = Object("CombPoint", baseScenePart).transform;
            mainCamera.AddComponent<selectionController>().blinkFrequency = 1f;
            mainCamera.AddComponent<RenderContoller>();
            // The camera's clip set: startCam fires CanPressOrTap with the extra argument 1 at its
            // 2-second end. Each visit clip fires StartAnimVisitCam at 0 and EndAnimVisitCam at 2.
            Animation cameraClips = mainCamera.AddComponent<Animation>();
            cameraClips.AddClip(Clip("startCam", 2f, Event("CanPressOrTap", 2f, 1)), "startCam");
            cameraClips.AddClip(Clip("visitCam", 2f, Event("StartAnimVisitCam", 0f), Event("EndAnimVisitCam", 2f)), "visitCam");
            // Adds visitCam0, visitCam1 and visitCam2, each the same 2-second clip with the same
            // two events as visitCam.
            for (int i = 0; i < 3; i++)
            {
                cameraClips.AddClip(Clip("visitCam" + i, 2f, Event("StartAnimVisitCam", 0f), Event("EndAnimVisitCam", 2f)), "visitCam" + i);
            }
            // Making startCam the default clip with playAutomatically set means it plays without
            // any call, so taps wait for its CanPressOrTap event.
            cameraClips.clip = cameraClips.GetClip("startCam");
            cameraClips.playAutomatically = true;

            // The main building menu and the building-specific menus all share one object,
            // FlashGUI.
            GameObject flash = Object("FlashGUI", null);
            MainMovieClipBehaviour mainMenu = flash.AddComponent<MainMovieClipBehaviour>();
            flash.AddComponent<ShipYardMenu>().customButton = new GUIStyle();
            flash.AddComponent<DefencePlatformSpecialMenu>();
            flash.AddComponent<HangarMenu>();
            flash.AddComponent<ResearchLabMenu>();
            // CameraFly and the tutorial manager both drive this same main menu instance.
            fly.clip = mainMenu;
            tutorial.menu = mainMenu;

            // The HUD is a child of the main camera with a camera of its own for the overlay
            // menus.
            GameObject hud = Object("FlashGUI_QuickMenuHandler", mainCamera);
            hud.AddComponent<Camera>();
            hud.AddComponent<MovieClipOverlayCameraBehaviour>();
            QuickMenuHandlerScript quickMenu = hud.AddComponent<QuickMenuHandlerScript>();
            quickMenu.pointOfView = Object("OverviewPoint", baseScenePart);
            // The overview camera point sits 60 up and 60 back from the world origin.
            quickMenu.pointOfView.transform.position = new Vector3(0f, 60f, -60f);
            quickMenu.lookingObject = Object("OverviewTarget", baseScenePart);
            // The shop menu and the leaderboards are wired to the manager components created
            // above, so both sides hold the same instances.
            hud.AddComponent<MainShopMenu>().shopManager = shop;
            hud.AddComponent<AchievementMenu>();
            hud.AddComponent<TutorFlashMenu>().tutorManager = tutorial;
            hud.AddComponent<Assets.Scripts.PopupMenu.PopupMenu>();
            leaderBoards.quickMenu = quickMenu;
            // the helper sits in a rig under the camera: ChangeCamForWorker moves and reparents the helper's parent
            GameObject helper = Object("Helper", Object("HelperRig", mainCamera));
            helper.AddComponent<Animator>();

            // Map must come before Battle: Battle finds "MapCamera" by name, and BattleResources
            // finds "WormHoles" by name. MenuArt comes last and only fills the movie-clip tables.
            Map(baseScenePart);
            Battle(baseScenePart, camera, quickMenu);
            MenuArt();
        }

        /// <summary>
        /// The menus' art the code counts on: the shop's boosts tab has boost1..boost4, not the unimplemented Boost5..Boost9;
        /// the missions and leaders buttons come in from "hide" or "show" and rest on "end", pressed on "selected"; the ship
        /// queue's finish button, the shop's back button and credit packs rest on "idle"; the leaders window's rows are each
        /// board frame's own clips, and a row's visit button ("view", leaders) and collect button ("credits", missions) are
        /// its frame's own; the aim circle plays from "show" (frame 2) on to "idle", and back from "idle" to "show".
        /// </summary>
        private static void MenuArt()
        {
            // Names listed here are treated as absent from the "Buildingmenu" symbol.
            pumpkin.display.DisplayObject.Absent["Buildingmenu"] = new HashSet<string> { "boost5", "boost6", "boost7", "boost8", "boost9" };
            // The first string is the symbol; the next string holds its labels in timeline order,
            // and the last is a label after them.
            pumpkin.display.MovieClip.Timeline("achieve_button", "hide show end", "selected");
            pumpkin.display.MovieClip.Timeline("ladder_button", "hide show end", "selected");
            // These eight symbols start at their "idle" label instead of their first frame.
            foreach (string name in new[] { "finish", "backBtn", "credits1", "credits2", "credits3", "credits4", "credits5", "credits6" })
            {
                pumpkin.display.MovieClip.FirstLabels[name] = "idle";
            }
            // The leaderboard frame gets 11 children: "neighbors" plus position1 to position10.
            // Each position row in turn has exactly "view" and "credits" as children.
            HashSet<string> rows = new HashSet<string> { "neighbors" };
            for (int i = 1; i <= 10; i++)
            {
                rows.Add("position" + i);
                pumpkin.display.MovieClip.FrameChildren["position" + i] = new HashSet<string> { "view", "credits" };
            }
            pumpkin.display.MovieClip.FrameChildren["leaderboard"] = rows;
            // Only two labels are given, so the clip moves between "show" and "idle".
            pumpkin.display.MovieClip.Timeline("Aim_Circle", "show idle");
        }

        /// <summary>
        /// The prefabs of the game's Resources folder that the code needs components on, built inactive.
        /// </summary>
        public static void Resources()
        {
            // Two carriers, one for each map resource. Each root stays inactive, and the animated
            // part is its child "Carrier".
            foreach (string name in new[] { "CarrierRes1", "CarrierRes2" })
            {
                GameObject carrier = Object(name, null);
                carrier.SetActive(false);
                CarrierAnimation animation = Object("Carrier", carrier).AddComponent<CarrierAnimation>();
                animation.harv = Object("Harvester", animation.gameObject);
                animation.harv.AddComponent<MeshFilter>();
                animation.particleObj = Object("Particles", animation.gameObject);
                animation.particleObj.AddComponent<ParticleSystem>();
                animation.flareObj = Object("Flare", animation.gameObject).AddComponent<LensFlare>();
                // CarrierRes1 gives the clip "MapRes1Carrier"; any other name, here CarrierRes2,
                // gives "MapRes2Carrier".
                string flight = "MapRes" + (name == "CarrierRes1" ? 1 : 2) + "Carrier";
                // The Teleport event is placed at 3 seconds, the clip's full length, so it fires
                // as the flight ends.
                animation.gameObject.AddComponent<Animation>().AddClip(Clip(flight, 3f, Event("Teleport", 3f)), flight);
                // Registered under the plain prefab name, as the Resources folder would hold it.
                EngineHost.AddResource(name, carrier);
            }
            CutSceneCamera();
        }

        /// <summary>
        /// The cut scenes' camera (system opened, debris, wormhole, the tutorial's reinforcements through the portal): a clip
        /// each that hides the view it starts from and gives it back at its end; the portal scene's ships with their clip.
        /// </summary>
        private static void CutSceneCamera()
        {
            // The cut-scene camera starts inactive with its Camera disabled, so it cannot render
            // over the main view until a cut scene turns it on.
            GameObject camera = Object("CutSceneCamera", null);
            camera.SetActive(false);
            camera.AddComponent<Camera>().enabled = false;
            Animation clips = camera.AddComponent<Animation>();
            foreach (string clip in new[] { "CameraOpenSystemPart1", "CameraDebris", "CameraWormhole", "CameraWarpInPortal" })
            {
                // Each of the four 3-second clips fires StartCutScene at 0 and EndCutScene at 3,
                // marking the two ends of every cut scene.
                clips.AddClip(Clip(clip, 3f, Event("StartCutScene", 0f), Event("EndCutScene", 3f)), clip);
            }
            // The handler is added after the clips, so its object already carries the full clip
            // set.
            camera.AddComponent<CutSceneCameraHandler>();
            EngineHost.AddResource("CutScenes/CutSceneCamera", camera);
            GameObject portal = Object("PortalCutScene", null);
            portal.SetActive(false);
            // The portal ships' clip has no events; only the camera's clips mark a cut scene's
            // start and end.
            portal.AddComponent<Animation>().AddClip(Clip("mosqitosWarpInPortal", 3f), "mosqitosWarpInPortal");
            EngineHost.AddResource("CutScenes/PortalCutScene", portal);
        }

        /// <summary>
        /// The galaxy map: the map GUI with the planet menu, the map camera with GMController, three systems of three planets,
        /// the wormhole places and a debris field.
        /// </summary>
        private static void Map(GameObject baseScenePart)
        {
            // The map overlay: a GUI camera plus the planet menu and the map handler on the same
            // object.
            GameObject mapGui = Object("FlashGUI_Map", null);
            mapGui.AddComponent<Camera>();
            mapGui.AddComponent<MovieClipOverlayCameraBehaviour>();
            PlanetMenu3D planetMenu = mapGui.AddComponent<PlanetMenu3D>();
            MapHandlerScript mapHandler = mapGui.AddComponent<MapHandlerScript>();
            mapHandler.planetMenu = Object("PlanetMenu3D", mapGui);
            // Ray and tap masks for the map are all 1 << 9 = 512, matching the layer that
            // MapObject puts every map object on.
            mapHandler.maskForLayer = 1 << MapLayer;
            mapHandler.systemInfo = new pumpkin.display.MovieClip("systemInfo");
            planetMenu.maskForPlanet = 1 << MapLayer;
            planetMenu.maskForPlanetMenu = 1 << MapLayer;
            planetMenu.selectPref = Object("SelectPlanet", null);

            GameObject mapCamera = Object("MapCamera", null);
            // The map camera stays inactive until GMController and the planet menu are fully
            // wired. It is switched on at the end of Map, which also lets Battle find it, since
            // GameObject.Find returns only active objects.
            mapCamera.SetActive(false);
            planetMenu.mapCamera = mapCamera.AddComponent<Camera>();
            GameObject moveContainer = Object("MapContainer", null);
            // Builds three systems at x = 0, 100 and 200, with planets numbered 0 to 8 across
            // them.
            for (int s = 0; s < 3; s++)
            {
                GameObject system = MapObject("System" + s, moveContainer, new Vector3(100 * s, 0, 0));
                for (int p = 0; p < 3; p++)
                {
                    // Planet p of system s is placed at (100s, 0, 10(p+1)). For example, Planet5
                    // is s = 1, p = 2, at (100, 0, 30).
                    MapObject("Planet" + (3 * s + p), system, new Vector3(100 * s, 0, 10 * (p + 1))).AddComponent<GMPlanetController>();
                }
                // The system data's last argument grows as 500(s+1), giving 500, 1000 and 1500 for
                // systems 0 to 2.
                system.AddComponent<GMSolarSystemController>().SolarSystemData = new DBSolarSystem(s, "System" + s, false, false, 500 * (s + 1));
            }
            WormHolesContainer holes = Object("WormHoles", moveContainer).AddComponent<WormHolesContainer>();
            // The two wormhole places lie on x = 50 and x = 150, between neighbouring systems.
            holes.wormHoles = new[] { MapObject("WormHolePlace0", moveContainer, new Vector3(50, 0, 50)).transform, MapObject("WormHolePlace1", moveContainer, new Vector3(150, 0, 50)).transform };
            // The wormhole prefab is a map object with no parent. BattleResources later finds it
            // through this container and adds its closeWormhole clip.
            holes.wormHolePrefab = EngineHost.Prefab(MapObject("WormHole", null, Vector3.zero));
            holes.firstName = new List<string> { "Red" };
            holes.secondName = new List<string> { "Swarm" };
            GMController gm = mapCamera.AddComponent<GMController>();
            gm.moveContainer = moveContainer;
            gm.planetMenu = planetMenu;
            gm.wormHolesContainer = holes;
            gm.prefabAmount = 4;
            // A single debris field, 50 above the first system's origin, inside the map container
            // so it moves with the systems.
            GameObject debris = MapObject("Debris0", moveContainer, new Vector3(0, 50, 0));
            debris.AddComponent<GMDebrisController>();
            gm.debrisPos = new[] { debris };
            // Activated last, after every field above is assigned.
            mapCamera.SetActive(true);
        }

        /// <summary>
        /// The movie-clip symbols whose labels the code cannot tell apart by name: the building and slot menus (each opening
        /// or switch label runs on into its frame script; the slot menu rests on frame 2), the overview icons of the buildings
        /// (a timeline of more than one frame is an icon) and button, the tutor box.
        /// </summary>
        private static void MenuTimelines()
        {
            // Each string pairs a label with the frame script it runs on into, for example
            // "startMenu" with "init2Buttons".
            pumpkin.display.MovieClip.Timeline("Main", "startMenu init2Buttons", "Upgrading init3Buttons", "upgrade_menu initBuildMenu",
                "building initFirstbuild", "Special initSpecial", "UpgradingSpecial InitUpgradingSpecial", "info init_info");
            pumpkin.display.MovieClip.Timeline("MainDef", "2", "startMenu init2Buttons", "Upgrading init3Buttons", "upgrade_menu initBuildMenu",
                "info init_info");
            foreach (string name in buildings)
            {
                // The check needs both prefixes, because "TotemSlot1" does not start with "Slot".
                if (!name.StartsWith("Slot") && !name.StartsWith("TotemSlot"))
                {
                    pumpkin.display.MovieClip.Timeline(name, "start switchState");
                }
            }
            // The overview icon button plays from "show" to "end".
            pumpkin.display.MovieClip.Timeline("over_button", "show end");
            pumpkin.display.MovieClip.Timeline("MainTutor", "show init end");
        }

        /// <summary>
        /// Every map object sits on the map layer with a BoxCollider, so the map masks can hit it.
        /// The position is set after parenting, so it is a world position.
        /// </summary>
        private static GameObject MapObject(string name, GameObject parent, Vector3 position)
        {
            GameObject created = Object(name, parent);
            created.layer = MapLayer;
            created.transform.position = position;
            created.AddComponent<BoxCollider>();
            return created;
        }

        /// <summary>
        /// The battle part: the camera container with the battle menu, the battle controller with its prefabs and places, the
        /// environment, particles and battle sounds. The battle camera is off until a battle starts.
        /// </summary>
        private static void Battle(GameObject baseScenePart, Camera mainCamera, QuickMenuHandlerScript quickMenu)
        {
            // The container moves the battle camera. Its Animation later receives the tutorial's
            // "fake battle cam" clip.
            GameObject container = Object("BattleCameraContainer", null);
            BattleCameraNavigation navigation = container.AddComponent<BattleCameraNavigation>();
            Animation containerClips = container.AddComponent<Animation>();
            navigation.origin = Object("BattleOrigin", null).transform;
            GameObject battleCameraObject = Object("BattleCamera", container);
            battleCameraObject.tag = "MainCamera";
            Camera battleCamera = battleCameraObject.AddComponent<Camera>();
            // Kept disabled so only the main camera renders until a battle starts.
            battleCamera.enabled = false;
            navigation.camera = battleCamera;
            battleCameraObject.AddComponent<Animation>();
            AnimationController fleetAnimation = battleCameraObject.AddComponent<AnimationController>();
            fleetAnimation.bgFleet1 = Object("BgFleet1", battleCameraObject);
            fleetAnimation.bgFleet1.AddComponent<MeshRenderer>();
            fleetAnimation.bgFleet2 = Object("BgFleet2", battleCameraObject);
            fleetAnimation.bgFleet2.AddComponent<MeshRenderer>();
            // The result animation receives an empty ship prefab array.
            Object("ResultAnimation", container).AddComponent<BattleResultAnimation>().shipPref = new GameObject[0];

            GameObject menuObject = Object("BattleMenu", container);
            // Tagged BattleMenu.
            menuObject.tag = "BattleMenu";
            BattleMenu menu = menuObject.AddComponent<BattleMenu>();
            menuObject.AddComponent<CannonAndHanngarInfoMenu>().fg = quickMenu;
            menu.fg = quickMenu;
            menu.battleCamera = battleCamera;
            menu.mainCamera = mainCamera;
            // Depends on Map having run first and having left MapCamera active; otherwise Find
            // returns null and GetComponent throws.
            menu.mapCamera = GameObject.Find("MapCamera").GetComponent<Camera>();
            menu.cameraContainer = container.transform;
            menu.defCameraPoint = Object("DefCameraPoint", null).transform;
            menu.attackCameraPoint = Object("AttackCameraPoint", null).transform;
            menu.baseScenePart = baseScenePart;
            menu.hangarInBattle = Object("HangarInBattle", null).transform;
            // Both hangars are inactive, tagged "Hangar" prefabs. BattleResources adds their
            // cannon layer and collider afterwards, through these same fields.
            menu.hangarBattlePrefab = EngineHost.Prefab(Tagged("HangarBattle", "Hangar"));
            menu.hangarBattlePrefabNPC = EngineHost.Prefab(Tagged("HangarBattleNPC", "Hangar"));

            GameObject environment = Object("BattleEnvironment", null);
            ChooseEnvironment choose = environment.AddComponent<ChooseEnvironment>();
            choose.attackEnvironment = Object("AttackEnvironment", environment);
            choose.attackPlanet = Object("AttackPlanet", choose.attackEnvironment);
            choose.attackPlanet.AddComponent<MeshRenderer>();
            choose.ring = Object("Ring", choose.attackEnvironment);
            choose.wormhole = Object("Wormhole", choose.attackEnvironment);
            choose.defEnvironment = Object("DefEnvironment", environment);
            choose.NPCBuildingsContainer = Object("NPCBuildings", environment);
            choose.opponentBuildingsContainer = Object("OpponentBuildings", environment);
            choose.textures = new Texture[] { new Texture2D() };
            // The eight cannon places lie at x = 0, 10, …, 70. The same array is shared by the
            // environment's mainAsteroids and the controller's cannonPlaces.
            Transform[] places = new Transform[8];
            for (int i = 0; i < places.Length; i++)
            {
                places[i] = Object("CannonPlace" + i, environment).transform;
                places[i].position = new Vector3(10 * i, 0, 0);
            }
            choose.mainAsteroids = places;
            menu.environmentController = choose;
            ParticleContainer particles = environment.AddComponent<ParticleContainer>();
            // Every public GameObject field of ParticleContainer gets one inactive prefab with a
            // ParticleSystem, named after the field plus "1"; a field named X gets the prefab X1.
            // The array fields are not GameObject-typed, so they are skipped here and set below.
            foreach (System.Reflection.FieldInfo field in typeof(ParticleContainer).GetFields())
            {
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(particles, Prefabs(field.Name, 1, typeof(ParticleSystem))[0]);
                }
            }
            // Six ship shots, six cannon shots and two captain shots, each prefab with a
            // ParticleSystem.
            particles.prefabShipShots = Prefabs("ShipShot", 6, typeof(ParticleSystem));
            particles.prefabCannonShots = Prefabs("CannonShot", 6, typeof(ParticleSystem));
            particles.prefabCapShot = Prefabs("CapShot", 2, typeof(ParticleSystem));
            AudioListBattle sounds = environment.AddComponent<AudioListBattle>();
            // Every public List<AudioClip> field of AudioListBattle gets its own new list of six
            // clips.
            foreach (System.Reflection.FieldInfo field in typeof(AudioListBattle).GetFields())
            {
                if (field.FieldType == typeof(List<AudioClip>))
                {
                    field.SetValue(sounds, new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() });
                }
            }

            GameObject battle = Object("BattleController", null);
            BattleController controller = battle.AddComponent<BattleController>();
            // The menu and the controller hold references to each other.
            menu.controll = controller;
            controller.menu = menu;
            controller.cannonPlaces = places;
            // Cannon1 to Cannon6 are built as defenders (attacker false). Attacking ships are
            // AttackerShip1 to AttackerShip6, and defending ships are DefenderShip1 to
            // DefenderShip6.
            controller.cannonsPrefab = BattleUnits<SimpleCannon>("Cannon", 6, false);
            controller.slotPrefab = EngineHost.Prefab(Object("SlotBattle", null));
            controller.agentsPrefabAttacker = BattleUnits<SimpleShip>("AttackerShip", 6, true);
            controller.agentsPrefabDefender = BattleUnits<SimpleShip>("DefenderShip", 6, false);
            controller.spawn_A = Object("Spawn_A", battle).transform;
            controller.spawn_D = Object("Spawn_D", battle).transform;
            controller.massSpellTarget = Object("MassSpellTarget", battle).transform;
            controller.startSpellTransform = Object("StartSpell", battle).transform;
            controller.shipsContainer = Object("Ships", battle).transform;
            controller.cannonsContainer = Object("Cannons", battle).transform;
            // Taps and spells aim with 4096 for units and hangars and 16384 for totems.
            controller.cannonsMask = 1 << CannonLayer;
            controller.totemMask = 1 << TotemLayer;
            // This call needs the hangar prefabs assigned above and the WormHoles container built
            // by Map.
            BattleResources(menu);
            TutorialBattles(containerClips, controller);
            // Attackers gather at z = -60 and defenders at z = 20, both at x = 35.
            controller.spawn_A.position = new Vector3(35, 0, -60);
            controller.spawn_D.position = new Vector3(35, 0, 20);
            // Nine place points per side in a 3 by 3 grid: i % 3 - 1 gives the columns x = -5, 0,
            // 5, and i / 3 gives the rows. For example, i = 7 lies at local (0, 0, -10) from the
            // attacking spawn and (0, 0, 10) from the defending one. Indexing with [i] right after
            // Add assumes both lists start empty.
            for (int i = 0; i < 9; i++)
            {
                controller.placePointsAttack.Add(Object("AttackPlace" + i, controller.spawn_A.gameObject).transform);
                // Attack rows step toward negative z, away from the defenders.
                controller.placePointsAttack[i].localPosition = new Vector3(5 * (i % 3 - 1), 0, -5 * (i / 3));
                controller.placePointsDefence.Add(Object("DefencePlace" + i, controller.spawn_D.gameObject).transform);
                // Defence rows step toward positive z, away from the attackers.
                controller.placePointsDefence[i].localPosition = new Vector3(5 * (i % 3 - 1), 0, 5 * (i / 3));
            }
        }

        /// <summary>
        /// The tutorial's scripted battles: the container's "fake battle cam" clip (Fake) and the Fake2 Inspector lists, three
        /// Heavy1 ships sent by the reinforce button against one level 1 Cannon1 and no defending ships.
        /// </summary>
        private static void TutorialBattles(Animation containerClips, BattleController controller)
        {
            // A 20-second clip with no events, added to the battle camera container's Animation.
            containerClips.AddClip(Clip("fake battle cam", 20f), "fake battle cam");
            // The values must match the private fields' types exactly: a List of ShipType, a
            // CannonType array and a List of byte. Otherwise SetValue throws.
            Serialized(controller, "attackerWaveFake2", new List<Assets.Scripts.PublicEnum.ShipType>
            {
                Assets.Scripts.PublicEnum.ShipType.Heavy1, Assets.Scripts.PublicEnum.ShipType.Heavy1, Assets.Scripts.PublicEnum.ShipType.Heavy1
            });
            Serialized(controller, "defenderCannonFake2", new[] { Assets.Scripts.PublicEnum.CannonType.Cannon1 });
            Serialized(controller, "defenderSlotLevelFake2", new List<byte> { 1 });
        }

        /// <summary>
        /// One battle unit prefab a type (type i + 1 at index i): the unit's collider on the cannon layer (the tap and spell
        /// mask), its model, health bar, scout info and level labels, a shoot effect with its attack point; a cannon's turret
        /// and slot with its level meshes.
        /// </summary>
        private static GameObject[] BattleUnits<T>(string name, int count, bool attacker) where T : SimpleUnit
        {
            // Each unit is finished, including its children, before it is turned into a prefab, so
            // every prefab carries its full hierarchy.
            GameObject[] prefabs = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                T unit = BattleUnit<T>(name + (i + 1), attacker);
                if (unit is SimpleCannon)
                {
                    SimpleCannon cannon = unit as SimpleCannon;
                    // The enum is taken from the index plus one; for example, Cannon3 at index 2
                    // gets CannonType value 3.
                    cannon.cannonType = (Assets.Scripts.PublicEnum.CannonType)(i + 1);
                    // The cannon's turret transform is the same transform as its model.
                    cannon.CannonObjectTrans = cannon.realModelTransform;
                    SlotLevelRef slot = Object("Slot", cannon.gameObject).AddComponent<SlotLevelRef>();
                    slot.slot = Object("SlotModel", slot.gameObject);
                    slot.slot.AddComponent<MeshFilter>();
                    slot.slot.AddComponent<MeshRenderer>();
                    slot.aura = Object("Aura", slot.gameObject);
                    slot.aura.AddComponent<MeshRenderer>();
                    // Sixteen level meshes are filled, indexed 0 to 15.
                    slot.meshLevels = new Mesh[16];
                    for (int level = 0; level < slot.meshLevels.Length; level++)
                    {
                        slot.meshLevels[level] = new Mesh();
                    }
                }
                else
                {
                    (unit as SimpleShip).shipType = (Assets.Scripts.PublicEnum.ShipType)(i + 1);
                }
                prefabs[i] = EngineHost.Prefab(unit.gameObject);
            }
            return prefabs;
        }

        private static T BattleUnit<T>(string name, bool attacker) where T : SimpleUnit
        {
            // The root starts inactive. Its collider sits on the cannon layer, so taps and spells
            // using the cannon mask hit the whole unit.
            GameObject root = Object(name, null);
            root.SetActive(false);
            root.layer = CannonLayer;
            root.AddComponent<BoxCollider>();
            T unit = root.AddComponent<T>();
            unit.attacker = attacker;
            GameObject model = Object("Model", root);
            model.AddComponent<MeshFilter>();
            model.AddComponent<MeshRenderer>();
            model.AddComponent<HighlightingController>();
            unit.realModelTransform = model.transform;
            unit.HealthBar = Object("HealthBar", root);
            // The health transform is the "Focus" child of the health bar, not the bar itself.
            unit.health = Object("Focus", unit.HealthBar).transform;
            unit.health.gameObject.AddComponent<MeshRenderer>();
            // Scout info and level labels both start hidden.
            unit.Info = Object("Info", root);
            unit.Info.SetActive(false);
            unit.LevelLabels = Object("LevelLabels", root);
            unit.LevelLabels.AddComponent<MeshRenderer>();
            unit.LevelLabels.SetActive(false);
            SimpleShootEffect shoot = Object("ShootEffect", root).AddComponent<SimpleShootEffect>();
            // One attack point per shoot effect.
            shoot.attackPoints = new[] { Object("AttackPoint", shoot.gameObject).transform };
            return unit;
        }

        /// <summary>
        /// What the battle loads from the Resources folder: the captains (attacker and defender), the two totems with their
        /// shield, the spells' flying effects, the cut-scene camera, the map's captured effects (a won wormhole closes with
        /// its clip); the hangars take taps on the cannon layer.
        /// </summary>
        private static void BattleResources(BattleMenu menu)
        {
            // These are the same prefab objects the menu holds, so the changes made here reach the
            // menu's fields.
            foreach (GameObject hangar in new[] { menu.hangarBattlePrefab, menu.hangarBattlePrefabNPC })
            {
                hangar.layer = CannonLayer;
                hangar.AddComponent<BoxCollider>();
                hangar.AddComponent<HighlightingController>();
            }
            // Four captains: i = 0 and 1 are "Capitan1" and "Capitan2" as attackers, and i = 2 and
            // 3 are "Def_Capitan1" and "Def_Capitan2" as defenders. Even i uses Capitan1Ship, odd
            // i uses Capitan2Ship.
            for (int i = 0; i < 4; i++)
            {
                string name = (i < 2 ? "Capitan" : "Def_Capitan") + (i % 2 + 1);
                AbstractCap captain = i % 2 == 0 ? (AbstractCap)BattleUnit<Capitan1Ship>(name, i < 2) : BattleUnit<Capitan2Ship>(name, i < 2);
                // CapitanType is 0 for Capitan1Ship and 1 for Capitan2Ship on both sides.
                captain.shipType = (Assets.Scripts.PublicEnum.CapitanType)(i % 2);
                if (captain is Capitan2Ship)
                {
                    (captain as Capitan2Ship).meshState = new[] { new Mesh(), new Mesh(), new Mesh() };
                }
                // Captains are registered by path straight from BattleUnit, without
                // EngineHost.Prefab.
                EngineHost.AddResource("Models/Capitans/" + name, captain.gameObject);
            }
            foreach (string name in new[] { "BattleTotemEmp", "BattleTotemKinetic" })
            {
                // Totems are tagged "Totem" and moved to their own layer, which the controller's
                // totem mask matches.
                GameObject totem = Tagged(name, "Totem");
                totem.layer = TotemLayer;
                totem.AddComponent<BoxCollider>();
                totem.AddComponent<HighlightingController>();
                BattleShieldEffect shield = totem.AddComponent<BattleShieldEffect>();
                shield.shieldObj = Object("Shield", totem);
                shield.shieldObj.AddComponent<MeshRenderer>().sharedMaterial = new Material();
                EngineHost.AddResource("Models/Totems/" + name, totem);
            }
            // SpellType values 0 to 4 each get an inactive effect. The resource name is the enum's
            // ToString, which gives the digits for a value with no named member.
            for (int i = 0; i < 5; i++)
            {
                Assets.Scripts.PublicEnum.SpellType type = (Assets.Scripts.PublicEnum.SpellType)i;
                GameObject spell = Object(type.ToString(), null);
                spell.SetActive(false);
                spell.AddComponent<ParticleSystem>();
                spell.AddComponent<LensFlare>();
                spell.AddComponent<Animation>();
                EngineHost.AddResource(type.ToString(), spell);
            }
            GameObject captured = Object("CapturedEffect", null);
            captured.SetActive(false);
            captured.AddComponent<FacingToObject>();
            EngineHost.AddResource("MapEffect/CapturedEffect", captured);
            // Depends on Map having built WormHoles. The clip is added to the wormhole prefab that
            // the container already holds.
            GameObject hole = GameObject.Find("WormHoles").GetComponent<WormHolesContainer>().wormHolePrefab;
            hole.AddComponent<Animation>().AddClip(Clip("closeWormhole", 1f), "closeWormhole");
            GameObject focus = Object("AdditionalForFocus", null);
            focus.SetActive(false);
            EngineHost.AddResource("AdditionalForFocus", focus);
        }

        /// <summary>
        /// A ship hologram container with one model a ship type, in the fields named after the types.
        /// </summary>
        private static T Holograms<T>(string name, GameObject parent) where T : Component
        {
            // One child per ship type name. Each child is stored by reflection into the public
            // field of the same name on T.
            T container = Object(name, parent).AddComponent<T>();
            foreach (string type in shipTypes)
            {
                typeof(T).GetField(type).SetValue(container, Object(type, container.gameObject));
            }
            return container;
        }

        /// <summary>
        /// An Inspector value of a private serialized field.
        /// </summary>
        private static void Serialized(object component, string field, object value)
        {
            // Only private instance fields match these binding flags, so a public field or a wrong
            // name gives null from GetField, and SetValue then throws.
            component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);
        }

        private static GameObject Tagged(string name, string tag)
        {
            // The object has no parent and is left inactive until it is made a prefab or
            // registered.
            GameObject created = Object(name, null);
            created.tag = tag;
            created.SetActive(false);
            return created;
        }

        /// <summary>
        /// The names run name1 to nameN. Components are added in the order given, and none is added
        /// when the params list is empty, as for SlotCannon, KineticShield and EmpShield.
        /// </summary>
        private static GameObject[] Prefabs(string name, int count, params System.Type[] components)
        {
            GameObject[] prefabs = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                GameObject prefab = Object(name + (i + 1), null);
                prefab.SetActive(false);
                foreach (System.Type component in components)
                {
                    prefab.AddComponent(component);
                }
                prefabs[i] = EngineHost.Prefab(prefab);
            }
            return prefabs;
        }

        /// <summary>
        /// One prefab a building, named as BuildManager dispatches on: the tap collider on layer 15 pointing back at the
        /// building, the camera points, the hologram (Build_Upgrade) with its model, and what each kind of building looks for.
        /// </summary>
        private static GameObject[] BuildingPrefabs()
        {
            // Each building prefab has an inactive root with a Model child holding the hologram.
            GameObject[] prefabs = new GameObject[buildings.Length];
            GameObject cannons = null;
            for (int i = 0; i < buildings.Length; i++)
            {
                string name = buildings[i];
                GameObject root = Object(name, null);
                root.SetActive(false);
                // Six buildings per row, 30 apart: index 20 (DefenceHangar) lands at (60, 0, 90)
                // and index 21 (TotemSlot1) at (90, 0, 90).
                root.transform.position = new Vector3(30 * (i % 6), 0, 30 * (i / 6));
                root.AddComponent<HighlightableObject>();
                root.AddComponent<HighlightingController>();
                root.AddComponent<GenericPopup>();
                // The camera points are offset back and up from the building, with the manage
                // point closest.
                Object("start point1", root).transform.localPosition = new Vector3(0, 5, -10);
                Object("start point2", root).transform.localPosition = new Vector3(0, 8, -15);
                Object("manage point", root).transform.localPosition = new Vector3(0, 3, -6);
                Object("Initiate", root).AddComponent<Initiate>();
                GameObject model = Object("Model", root);
                Build_Upgrade upgrade = model.AddComponent<Build_Upgrade>();
                // Both models carry a MeshCollider on layer 15 and a buildingRef back to the root,
                // so a tap on either resolves to the building's root object.
                upgrade.Gol = Object("Gol", model);
                upgrade.Gol.AddComponent<MeshFilter>();
                upgrade.Gol.AddComponent<MeshRenderer>();
                upgrade.Gol.AddComponent<MeshCollider>();
                upgrade.Gol.layer = BuildingLayer;
                upgrade.Gol.AddComponent<buildingRef>().BuildingObject = root;
                upgrade.notGol = Object("NotGol", model);
                upgrade.notGol.AddComponent<MeshFilter>();
                upgrade.notGol.AddComponent<MeshRenderer>();
                upgrade.notGol.AddComponent<Animation>();
                upgrade.notGol.AddComponent<MeshCollider>();
                upgrade.notGol.layer = BuildingLayer;
                upgrade.notGol.AddComponent<buildingRef>().BuildingObject = root;
                upgrade.normalMaterial = new Material();
                // Folder and model names both equal the building name.
                upgrade.FolderName = name;
                upgrade.ModelName = name;
                if (name == "Mothership")
                {
                    Animated("Loop", root);
                }
                else if (name == "Storage" || name == "Storage2")
                {
                    // "Storage" gets res1 true and "Storage2" gets false.
                    root.AddComponent<ResourceFromMapCarrier>().res1 = name == "Storage";
                }
                else if (name == "ShipYard" || name == "DefenceHangar")
                {
                    // Both the shipyard and the defence hangar get a ship hologram with a cone;
                    // only the shipyard also gets the build hologram.
                    ShipGologramContainer golo = Holograms<ShipGologramContainer>("ShipHologram", root);
                    golo.conus = Object("Conus", golo.gameObject);
                    if (name == "ShipYard")
                    {
                        Holograms<ShipBuildGologramContainer>("ShipBuildHologram", root);
                    }
                }
                else if (name == "ResearchLab")
                {
                    ResearchEffect research = root.AddComponent<ResearchEffect>();
                    research.ring = Object("Ring", root);
                    research.ring.AddComponent<Rotation>();
                    research.ring.AddComponent<MeshFilter>();
                    research.goloRing = Object("GoloRing", root);
                    research.goloRing.AddComponent<MeshFilter>();
                    research.effect = Object("Effect", root);
                    // Two ring meshes and a single change level of 1.
                    research.ringMeshes = new[] { new Mesh(), new Mesh() };
                    research.changeLevels = new[] { 1 };
                }
                else if (name == "TotemSlot1")
                {
                    BaseTotemEffect totem = root.AddComponent<BaseTotemEffect>();
                    // Each shield is one inactive prefab with no components.
                    totem.kineticShieldPref = Prefabs("KineticShield", 1)[0];
                    totem.empShieldPref = Prefabs("EmpShield", 1)[0];
                }
                else if (name == "PortalStation")
                {
                    TeleportEffect teleport = root.AddComponent<TeleportEffect>();
                    teleport.goloMaterial = new Material();
                    // An ease-in-out curve from 0 to 1 over a time of 0 to 1.
                    teleport.movementCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
                    // The teleport's private fields are set by name; the names must match its
                    // serialized fields exactly.
                    Serialized(teleport, "particles", Object("Particles", root).AddComponent<ParticleSystem>());
                    Serialized(teleport, "constParticle", Object("ConstParticle", root).AddComponent<ParticleSystem>());
                    Serialized(teleport, "portalMembrane", Object("PortalMembrane", root));
                }
                prefabs[i] = EngineHost.Prefab(root);
            }
            return prefabs;
        }
    }
}
