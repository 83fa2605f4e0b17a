using pumpkin.display;
using pumpkin.events;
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
        control.firstMusic = control.loopMusic = control.secondMusic = control.gameObject.AddComponent<AudioSource>();
        control.ShowWorkerDelay = 0.5f;
        control.OpenWindowDelay = 0.5f;
        flash.control = control;

        EngineHost.Step(40);
        Assert.Equal("main [open]\n  button1\n", stage.DumpDisplayList());
        MovieClip button = ((MovieClip)stage.getChildAt(0)).getChildByName<MovieClip>("button1");
        button.dispatchEvent(new MouseEvent(MouseEvent.CLICK));
        EngineHost.Step(100);

        Assert.Equal("", stage.DumpDisplayList());
        Assert.True(worker.bools["hide"]);
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }
}
