/*
 * Builds minimal scenes by hand, with GameObjects that carry only the components the GUI scripts
 * under test reach, with no server or data folder. Each test steps the engine host, dispatches
 * clicks straight onto clips, and compares DumpDisplayList output. In that output each line is a
 * clip name with its current label in brackets, children are indented two spaces, and text fields
 * show their text in quotes. Dispose resets the engine host after every test.
 */
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class SwfTests : System.IDisposable
{
    [Fact]
    public void CutSceneContinueButtonClosesTheWindowAndSendsTheWorkerAway()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Animation>();
        Stage stage = cam.AddComponent<MovieClipOverlayCameraBehaviour>().stage;
        AwaySceneFlash flash = cam.AddComponent<AwaySceneFlash>();
        flash.guiSound = cam.AddComponent<AudioSource>();
        runAwaySceneControl control = new GameObject("Control").AddComponent<runAwaySceneControl>();
        control.CamMain = cam;
        control.Worker = new GameObject("Worker");
        Animator worker = control.Worker.AddComponent<Animator>();
        // One AudioSource serves all three music fields, since only their presence matters here.
        control.firstMusic = control.loopMusic = control.secondMusic = control.gameObject.AddComponent<AudioSource>();
        // The short delays let the worker appear and the window reach its open label within the 40
        // steps below.
        control.ShowWorkerDelay = 0.5f;
        control.OpenWindowDelay = 0.5f;
        flash.control = control;

        EngineHost.Step(40);
        Assert.Equal("main [open]\n  button1\n", stage.DumpDisplayList());
        MovieClip button = ((MovieClip)stage.getChildAt(0)).getChildByName<MovieClip>("button1");
        // The click goes straight to the button clip rather than through simulated input.
        button.dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        EngineHost.Step(100);

        // An empty dump means the stage has no children left. The worker's Animator must have its
        // "hide" bool set.
        Assert.Equal("", stage.DumpDisplayList());
        Assert.True(worker.bools["hide"]);
    }

    [Fact]
    public void BuildingMenuInfoButtonRunsOnIntoTheInfoMenu()
    {
        GameObject camera = new GameObject("Main Camera");
        // The tag makes Camera.main find this object. CameraFly here and QuickMenuHandlerScript
        // below are disabled, so their own updates don't run.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFly>().enabled = false;
        GameObject hud = new GameObject("FlashGUI_QuickMenuHandler");
        Stage stage = hud.AddComponent<MovieClipOverlayCameraBehaviour>().stage;
        hud.AddComponent<QuickMenuHandlerScript>().enabled = false;
        GameObject ark = new GameObject("Mothership(Clone)");
        MainShipController controller = ark.AddComponent<MainShipController>();
        controller.enabled = false;
        // The menu reads the ark's model and description through the camera's target and curSlot,
        // which both point at this object.
        controller.Model = new MainShipModel(2, 0);
        controller.Description = "The ark";
        Camera.main.GetComponent<CameraFly>().newTarget = ark.transform;
        Camera.main.gameObject.AddComponent<animManageCamera>().curSlot = ark;
        GameObject sound = new GameObject("SoundForGui");
        sound.AddComponent<AudioSource>();
        // The menu's open sound and the button sound need these clips present on SoundForGui.
        sound.AddComponent<AudioListMenu>().open = new List<AudioClip> { new AudioClip() };
        sound.AddComponent<AudioListButton>().standard = new AudioClip();
        MainMovieClipBehaviour gui = new GameObject("FlashGUI").AddComponent<MainMovieClipBehaviour>();
        // One step runs the new components' startup before ShowAll is called.
        EngineHost.Step();

        gui.ShowAll();
        EngineHost.Step(3);
        MovieClip menu = stage.getChildByName<MovieClip>("Main");
        // Before the click the menu sits on its two-button label. After it, the menu must move to
        // "init_info" and show the controller's Description.
        Assert.Equal("init2Buttons", menu.currentLabel);
        menu.getChildByName<MovieClip>("infoButton").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        EngineHost.Step(3);

        Assert.Empty(EngineHost.Exceptions);
        Assert.Equal("init_info", menu.currentLabel);
        Assert.Equal("The ark", menu.getChildByName<MovieClip>("infoMenu").getChildByName<MovieClip>("infoText").getChildByName<TextField>("buildingText").text);
        Assert.Contains("Name [end]", stage.DumpDisplayList());
    }

    [Fact]
    public void TutorTextBoxRunsFromShowOnToItsButtonAndClosesOnClick()
    {
        // Declares MainTutor's label sequence, so the clip runs from "show" through "init" to
        // "end", where its button is shown.
        MovieClip.Timeline("MainTutor", "show init end");
        GameObject hud = new GameObject("FlashGUI_QuickMenuHandler");
        Stage stage = hud.AddComponent<MovieClipOverlayCameraBehaviour>().stage;
        TutorFlashMenu tutor = hud.AddComponent<TutorFlashMenu>();
        tutor.tutorManager = new GameObject("Tutorial").AddComponent<TutorialBuildingManager>();
        // The tutorial manager is disabled and supplies only curText, which the dump shows in
        // tutorTxt.
        tutor.tutorManager.enabled = false;
        tutor.tutorManager.curText = "Build a mine";
        EngineHost.Step();

        tutor.OpenTutorMenu();
        EngineHost.Step(3);
        Assert.Equal("MainTutor [end]\n  tutText\n    tutorTxt \"Build a mine\"\n  button1\n", stage.DumpDisplayList());
        tutor.MenuTutor.getChildByName<MovieClip>("button1").dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        // Twenty steps give the closing run time to remove the clip entirely.
        EngineHost.Step(20);

        Assert.Empty(EngineHost.Exceptions);
        Assert.Equal("", stage.DumpDisplayList());
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }
}
