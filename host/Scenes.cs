// Stands in for the Unity player's scenes "GCenter" and "Adapter": lays out the objects, components and Inspector values the
// game finds there, with blank placeholders for art, and declares the animation clips whose events the game relies on.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Scene layouts registered with EngineHost, plus the Object, Animated, Event and Clip builders
    /// that DemoScene also uses.
    /// </summary>
    public static class Scenes
    {
        public static void GCenter()
        {
            // The fail screen is built complete and then deactivated. Its text mesh and texture
            // object already exist while it is hidden, and it is handed to GameCenterConnect as
            // failGC_Screen.
            GameObject fail = Object("FailScreen", null);
            ShowFailScreen failScreen = fail.AddComponent<ShowFailScreen>();
            failScreen.textMesh = Object("FailText", fail).AddComponent<TextMesh>();
            failScreen.texture = Object("FailTexture", fail);
            fail.SetActive(false);

            GameObject sound = Object("SoundForAll", null);
            sound.AddComponent<AudioSource>();
            // SoundContainer is given an empty array of clips, not null.
            sound.AddComponent<SoundContainer>().sound = new AudioClip[0];

            Object("Camera", null).AddComponent<Camera>();
            Object("GameCenter", null).AddComponent<GameCenterConnect>().failGC_Screen = fail;
        }

        /// <summary>
        /// The adapter stays inactive until the loading screen has started: AdaptersManager.Awake sets the loading bar that
        /// LogoAnim.Start creates. The intro is laid out only while it has not been seen (PlayerPrefs canSkipRolik).
        /// </summary>
        public static void Adapter()
        {
            GameObject adapter = Object("Adapter", null);
            // The adapter is deactivated before its components are added, so their Awake is held
            // back until the object is activated.
            adapter.SetActive(false);
            AdaptersManager adapters = adapter.AddComponent<AdaptersManager>();
            adapters.textPause = 0.3f;
            adapter.AddComponent<InAppTest_Google>();

            GameObject loading = Object("LoadingScreen", null);
            loading.AddComponent<Camera>();
            loading.AddComponent<MovieClipOverlayCameraBehaviour>();
            LogoAnim logo = loading.AddComponent<LogoAnim>();
            logo.text = Text("Text", loading);
            logo.mainText = Text("MainText", loading);
            logo.loadingText = Text("LoadingText", loading);
            loading.AddComponent<ActivateOnStart>().target = adapter;

            // An unset key reads as 0, so the intro is laid out on the first run.
            if (PlayerPrefs.GetInt("canSkipRolik", 0) == 0)
            {
                Intro();
            }
        }

        /// <summary>
        /// The first-install intro: the intro camera's clips run the story through cameraJumpControl's events and end in
        /// DrawNothing, which starts the boot; the worker's window (runAwaySceneControl, AwaySceneFlash) opens meanwhile.
        /// </summary>
        private static void Intro()
        {
            GameObject camera = Object("IntroCamera", null);
            camera.AddComponent<Camera>();
            camera.AddComponent<MovieClipOverlayCameraBehaviour>();
            camera.AddComponent<TutorPictureController>();
            AwaySceneFlash flash = camera.AddComponent<AwaySceneFlash>();
            flash.guiSound = camera.AddComponent<AudioSource>();
            cameraJumpControl jump = camera.AddComponent<cameraJumpControl>();
            jump.LoadingPref = Animated("LoadingPref", null);
            Animation cameraClips = camera.AddComponent<Animation>();
            // Event times are in seconds within the clip. ChangeEnvironment falls exactly at the
            // 5-second end of "intro".
            cameraClips.AddClip(Clip("intro", 5f, Event("playMusic", 0.5f), Event("enemyComing", 1f), Event("allShipsShoot", 2f),
                Event("enemyComingAgain", 3f), Event("ChangeEnvironment", 5f)), "intro");
            // The second clip runs for 8 seconds and ends on DrawNothing at its last moment.
            cameraClips.AddClip(Clip("look at coming", 8f, Event("OpenComePortal", 0.5f), Event("ArkComing", 1f), Event("CloseComePortal", 2f),
                Event("ChangeArk", 3f), Event("LookAtPortal", 3.5f), Event("LookAtJump", 4f), Event("FinalLook", 5f), Event("trueArkAway", 5.5f),
                Event("FinalFade", 6f), Event("LoadingFade", 7f), Event("DrawNothing", 8f)), "look at coming");
            // Only "intro" is the default clip that plays on its own. "look at coming" is only
            // added here.
            cameraClips.clip = cameraClips.GetClip("intro");
            cameraClips.playAutomatically = true;

            GameObject story = Object("RunAwayScene", null);
            runAwaySceneControl control = story.AddComponent<runAwaySceneControl>();
            // The same runAwaySceneControl is shared by cameraJumpControl and AwaySceneFlash.
            jump.control = control;
            flash.control = control;
            control.CamMain = camera;
            control.Worker = Object("Worker", story);
            control.Worker.AddComponent<Animator>();
            control.Ark = Animated("Ark", story);
            control.ArkClone = Animated("ArkClone", story);
            // The clone starts hidden.
            control.ArkClone.SetActive(false);
            control.fadeObj = Animated("Fade", story);
            control.fadeObj2 = Animated("Fade2", story);
            control.Portal = Animated("Portal", story);
            // The enemy ships hang under their own root, not under RunAwayScene.
            GameObject enemies = Object("Enemies", null);
            control.enemyShips = Animated("EnemyShips", enemies);
            control.comeObj = Object("ComeScene", story);
            // ArkComeClone and PortalCome are placed under this inactive object, so they stay
            // hidden until it is activated.
            control.comeObj.SetActive(false);
            control.ArkComeClone = Animated("ArkComeClone", control.comeObj);
            control.PortalCome = Animated("PortalCome", control.comeObj);
            control.planet = Object("Planet", story);
            control.planet.AddComponent<MeshRenderer>();
            control.newPlanetMaterial = new Material();
            control.firstMusic = Object("FirstMusic", story).AddComponent<AudioSource>();
            control.loopMusic = Object("LoopMusic", story).AddComponent<AudioSource>();
            control.secondMusic = Object("SecondMusic", story).AddComponent<AudioSource>();
            control.thirdMusic = Object("ThirdMusic", story).AddComponent<AudioSource>();
        }

        /// <summary>
        /// Creates a named object and parents it only when a parent is given.
        /// </summary>
        public static GameObject Object(string name, GameObject parent)
        {
            GameObject created = new GameObject(name);
            if (parent != null)
            {
                created.transform.parent = parent.transform;
            }
            return created;
        }

        /// <summary>
        /// Adds an Animation component that has no clips.
        /// </summary>
        public static GameObject Animated(string name, GameObject parent)
        {
            GameObject created = Object(name, parent);
            created.AddComponent<Animation>();
            return created;
        }

        private static GameObject Text(string name, GameObject parent)
        {
            GameObject created = Object(name, parent);
            created.AddComponent<TextMesh>();
            return created;
        }

        /// <summary>
        /// intParameter defaults to 0. DemoScene passes 1 for StartTimer.
        /// </summary>
        public static AnimationEvent Event(string functionName, float time, int intParameter = 0)
        {
            return new AnimationEvent { functionName = functionName, time = time, intParameter = intParameter };
        }

        /// <summary>
        /// A clip of the missing art: only its length and its events.
        /// </summary>
        public static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
        {
            // Legacy is set because the clips are added to Animation components. Events are added
            // in the order they are given.
            AnimationClip clip = new AnimationClip();
            clip.name = name;
            clip.length = length;
            clip.legacy = true;
            foreach (AnimationEvent animationEvent in events)
            {
                clip.AddEvent(animationEvent);
            }
            return clip;
        }
    }
}
