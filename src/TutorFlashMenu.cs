/*
 * Drives the tutorial overlays on a pumpkin Stage taken from the sibling
 * MovieClipOverlayCameraBehaviour: a text popup (MenuTutor), a pointing arrow, a rotate → zoom →
 * pinch gesture chain, and a static shield clip that is layered just beneath selected clips. Start
 * creates every clip and caches the stage, so it must run before any Show, Open or Select call.
 * Each gesture coroutine waits for the camera to change, pauses two seconds, then swaps in the
 * next tip. The Add* methods attach a click listener to MenuTutor after a delay. That listener
 * advances TutorialBuildingManager's step only when the popup sits on a label containing "end" and
 * the phase and step match.
 */
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;


using System.Collections.Generic;

using System.Linq;
using System;
using pumpkin.text;
using Assets.Scripts;
using Assets.Scripts.PublicEnum;

public class TutorFlashMenu : MonoBehaviour
{	
    /// <summary>
    /// Cached from fg in Start; every add and remove below uses it.
    /// </summary>
    private pumpkin.display.Stage stage;
    private MovieClipOverlayCameraBehaviour fg;
    public MovieClip MenuTutor;

    public TutorialBuildingManager tutorManager;
    /// <summary>
    /// Static so the static Select* methods can share one shield. Each selection detaches it and
    /// moves it under the newly chosen clips.
    /// </summary>
    public static MovieClip shieldClip;

    private MovieClip arrowClip;
    private MovieClip rotateClip;
    private MovieClip zoomClip;
    private MovieClip pinchClip;

    void Start() {
        fg = GetComponent<MovieClipOverlayCameraBehaviour>();
        if (fg == null) {
            Debug.Log("Can`t find overlay behaviour ");
        }
        stage = fg.stage;

        MenuTutor = new MovieClip(UISizeFixer.swfPath + "MainTutor");        
        MenuTutor.x = Screen.width / 2;
        MenuTutor.y = Screen.height / 2;
        // Scales the clip against a 1536-pixel-high design height, and scaleX copies scaleY to
        // keep the aspect ratio. For example, a 768-pixel-high screen gives 0.5 on both axes.
        MenuTutor.scaleY = Screen.height / 1536f;
        MenuTutor.scaleX = MenuTutor.scaleY;
        // With looping off, the popup stops at its last frame instead of replaying. The click
        // handlers below check that frame's label.
        MenuTutor.looping = false;

        // Reaching the "show" label runs fillText, and reaching "init" runs initButton. So
        // tutorManager.curText must be set before the popup plays "show".
        MenuTutor.addFrameScript("show", fillText);
        MenuTutor.addFrameScript("init", initButton);

        //Arrow
        arrowClip = new MovieClip(UISizeFixer.swfPath + "arrow1");
        arrowClip.x = Screen.width / 2;
        arrowClip.y = Screen.height / 2;
        arrowClip.scaleY = Screen.height / 1536f;
        arrowClip.scaleX = MenuTutor.scaleY;

        //Rotate
        rotateClip = new MovieClip(UISizeFixer.swfPath + "rotateTip");
        rotateClip.x = Screen.width / 2;
        rotateClip.y = Screen.height / 2;
        rotateClip.scaleY = Screen.height / 1536f;
        rotateClip.scaleX = rotateClip.scaleY;

        //Zoom
        zoomClip = new MovieClip(UISizeFixer.swfPath + "pinchTip");
        zoomClip.x = Screen.width / 2;
        zoomClip.y = Screen.height / 2;
        zoomClip.scaleY = Screen.height / 1536f;
        zoomClip.scaleX = zoomClip.scaleY;

        //Pinch
        pinchClip = new MovieClip(UISizeFixer.swfPath + "pinchX2Tip");
        pinchClip.x = Screen.width / 2;
        pinchClip.y = Screen.height / 2;
        pinchClip.scaleY = Screen.height / 1536f;
        pinchClip.scaleX = pinchClip.scaleY;

        shieldClip = new MovieClip(UISizeFixer.swfPath + "shield");
        shieldClip.looping = false;
    }


    #region show or Hide First primitive menu

    /// <summary>
    /// Playing from "show" fires fillText, so the text shown is whatever curText holds at that
    /// moment.
    /// </summary>
    public void OpenTutorMenu() {
        stage.addChild(MenuTutor);
        MenuTutor.gotoAndPlay("show");
    }

    /// <summary>
    /// Rewinds to frame 1 before removal, so the next OpenTutorMenu starts from a fresh state.
    /// </summary>
    void CloseTutorMenu() {
        MenuTutor.gotoAndStop(1);
        stage.removeChild(MenuTutor);
    }
    #endregion show or Hide First primitive menu


    #region First arrows

    /// <summary>
    /// x and y are offsets in design pixels, scaled onto the screen. For example, centerX 500, x
    /// 100 and scale 0.5 give 550. Calling HideArrow first cancels any earlier repeat and detaches
    /// the clip, so repeated calls never stack timers. SetQueueTopPos then runs every 0.5 s.
    /// </summary>
    public void ShowArrow(int x, int y, int centerX, int centerY) {
        HideArrow();
        stage.addChild(arrowClip);
        arrowClip.x = centerX + x * arrowClip.scaleX;
        arrowClip.y = centerY + y * arrowClip.scaleX;
        arrowClip.gotoAndPlay(1);
        InvokeRepeating("SetQueueTopPos", 0, 0.5f);
    }

    /// <summary>
    /// The repeat is cancelled before removal, so SetQueueTopPos never reorders a clip that is off
    /// the stage.
    /// </summary>
    public void HideArrow() {
        CancelInvoke("SetQueueTopPos");
        stage.removeChild(arrowClip);
        arrowClip.gotoAndStop(1);
    }

    #endregion


    #region Rotate

    public void ShowRotate() {
        stage.addChild(rotateClip);
        rotateClip.gotoAndPlay(1);

        // Started by name, because Unity's StopCoroutine(string) in HidePinch can stop only
        // coroutines started this way.
        StartCoroutine("RotateTutor");
    }

    public void HideRotate() {
        stage.removeChild(rotateClip);
        rotateClip.gotoAndStop(1);
    }

    /// <summary>
    /// Polls once per frame until the camera's Euler angles differ from their starting values by a
    /// vector distance of more than 1. It then waits two seconds and hands over to the zoom tip.
    /// </summary>
    private IEnumerator RotateTutor() {
        bool endThisTutor = false;
        CameraFly camFly = Camera.main.GetComponent<CameraFly>();
        var startRot = camFly.transform.localEulerAngles;
        while (!endThisTutor) {
            var curRot = camFly.transform.localEulerAngles;
            if (Vector3.Distance(startRot, curRot) > 1) {
                endThisTutor = true;
            }

            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(2.0f);

        HideRotate();
        ShowZoom();
    }
    #endregion


    #region Zoom

    public void ShowZoom() {
        stage.addChild(zoomClip);
        zoomClip.gotoAndPlay(1);

        StartCoroutine("ZoomTutor");
    }

    public void HideZoom() {
        stage.removeChild(zoomClip);
        zoomClip.gotoAndStop(1);
    }

    /// <summary>
    /// Same pattern as RotateTutor, but it ends once CameraFly.orbitRadius has moved more than 0.2
    /// from its starting value in either direction.
    /// </summary>
    private IEnumerator ZoomTutor() {
        bool endThisTutor = false;
        CameraFly camFly = Camera.main.GetComponent<CameraFly>();
        float startZoom = camFly.orbitRadius;
        while (!endThisTutor) {
            float curZoom = camFly.orbitRadius;
            if (Mathf.Abs(startZoom - curZoom) > 0.2f) {
                endThisTutor = true;
            }

            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(2.0f);

        HideZoom();
        ShowPinch();
    }
    #endregion


    #region Pinch

    /// <summary>
    /// Starts no coroutine, so the pinch tip stays up until HidePinch is called.
    /// </summary>
    public void ShowPinch() {
        stage.addChild(pinchClip);
        pinchClip.gotoAndPlay(1);
    }

    /// <summary>
    /// Ends the whole gesture chain whichever tip is showing. Stopping both coroutines keeps a
    /// pending one from showing the next tip afterwards.
    /// </summary>
    public void HidePinch() {
        HideRotate();
        HideZoom();

        StopCoroutine("RotateTutor");
        StopCoroutine("ZoomTutor");


        stage.removeChild(pinchClip);
        pinchClip.gotoAndStop(1);
    }

    #endregion


    /// <summary>
    /// Moves the arrow to the top index, so clips added to the stage since ShowArrow can't cover it
    /// for longer than half a second.
    /// </summary>
    private void SetQueueTopPos()
    {
        stage.setChildIndex(arrowClip, stage.numChildren - 1);
    }

    #region ButtonCallBacks

    /// <summary>
    /// Reads the nested TextField at tutText/tutorTxt inside the popup and writes the manager's
    /// current text into it.
    /// </summary>
    void fillText(CEvent e) {
        MenuTutor.getChildByName<MovieClip>("tutText").getChildByName<TextField>("tutorTxt").text = tutorManager.curText;
    }

    /// <summary>
    /// Runs on each arrival at the "init" label. It wires button1's click, adds the shared
    /// selection effect and restarts the button's animation.
    /// </summary>
    void initButton(CEvent e) {
        MenuTutor.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.CLICK, clickButton1);
        MainMovieClipBehaviour.AddSelectionOnButton(MenuTutor.getChildByName<MovieClip>("button1"));
        MenuTutor.getChildByName<MovieClip>("button1").gotoAndPlay(1);
    }

    /// <summary>
    /// Plays the button's "click" animation and closes the popup 0.5 s later, so the animation can
    /// be seen before the popup is removed.
    /// </summary>
    void clickButton1(CEvent e) {        
        ((MovieClip)e.currentTarget).gotoAndPlay("click");
        QuickMenuHandlerScript quickMenu = GetComponent<QuickMenuHandlerScript>();
        Invoke("CloseTutorMenu", 0.5f);
    }
    #endregion
    

    #region SelectionObject

    /// <summary>
    /// Raises the target to the top and inserts the shield one below it. The target then draws
    /// above the shield, and its other siblings draw beneath it. For example, with 5 children the
    /// target moves to index 4; after the shield is added there are 6, the shield takes index 4 and
    /// the target sits at 5. With two or fewer children, the only effect is that the shield is
    /// detached.
    /// </summary>
    public static void SelectElement(MovieClip targetClip) {
        shieldClip.parent = null;
        MovieClip parent = (MovieClip)targetClip.parent;
        if (parent != null && targetClip != null && parent.numChildren > 2) {
            parent.setChildIndex(targetClip, parent.numChildren - 1);
            parent.addChild(shieldClip);
            parent.setChildIndex(shieldClip, parent.numChildren - 2);
            shieldClip.getChildByName<MovieClip>("fade").gotoAndPlay(1);
        }
    }

    /// <summary>
    /// Every target must share the first target's parent. Each target is raised to the top in list
    /// order, so the last one in the list ends topmost. The shield then goes just below the whole
    /// group. For example, with 5 children and 2 targets, after the add there are 6 children and
    /// the shield index is 6 − 2 − 1 = 3, leaving the targets at 4 and 5. A parent mismatch logs
    /// and returns, keeping any reordering already done.
    /// </summary>
    public static void SelectElements(List <MovieClip> targetClips) {

        shieldClip.parent = null;

        if (targetClips.Count > 0) {
            MovieClip parent = (MovieClip)targetClips[0].parent;
            for (int i = 0; i < targetClips.Count; i++) {
                if(parent != targetClips[i].parent) {
                    Debug.LogError("different parents. can't take this anymore!!");
                    return;
                }

                if (parent != null && targetClips[i] != null && parent.numChildren > 2) {
                    parent.setChildIndex(targetClips[i], parent.numChildren - 1);
                }              
            }
            if (parent != null && parent.numChildren > targetClips.Count) {
                parent.addChild(shieldClip);
                parent.setChildIndex(shieldClip, parent.numChildren - targetClips.Count - 1);
                shieldClip.getChildByName<MovieClip>("fade").gotoAndPlay(1);           
            }
        }
        else {
            Debug.LogError("WHAT?");
        }
    }

    /// <summary>
    /// Works on the quick menu's stage, not this component's stage, and expects targetClip to be a
    /// child of it already. The shield is centred and scaled like MenuTutor because it sits
    /// directly on the stage rather than inside a scaled parent.
    /// </summary>
    public static void SelectRootElement(MovieClip targetClip) {
        Stage stage = QuickMenuHandlerScript.quickMenu.stage;

        stage.setChildIndex(targetClip, stage.numChildren - 1);

        shieldClip.x = Screen.width / 2;
        shieldClip.y = Screen.height / 2;
        shieldClip.scaleY = Screen.height / 1536f;
        shieldClip.scaleX = shieldClip.scaleY;

        stage.addChild(shieldClip);
        stage.setChildIndex(shieldClip, stage.numChildren - 2);
        shieldClip.getChildByName<MovieClip>("fade").gotoAndPlay(1);
        print("SELECTION INDEED ROOT");
    }

    /// <summary>
    /// Undoes the centring and scaling applied by SelectRootElement, so later nested selections
    /// don't inherit a screen-sized offset.
    /// </summary>
    static void CleanParamShield() {
        shieldClip.x = 0;
        shieldClip.y = 0;
        shieldClip.scaleY = 1;
        shieldClip.scaleX = 1;
    }

    /// <summary>
    /// Removes the shield from the quick menu stage, where SelectRootElement puts it, then resets
    /// its transform.
    /// </summary>
    public void CleanParamAndStageShield() {
        QuickMenuHandlerScript.quickMenu.stage.removeChild(shieldClip);
        CleanParamShield();
    }

    #endregion SelectionObject


    void Update() {
           
    }

    /// <summary>
    /// The listener is attached only after the delay in seconds, so clicks on the popup before then
    /// do nothing.
    /// </summary>
    public void AddFirstTutorBegin(float delay)
    {
        Invoke("AddBegin2Listner", delay);
    }

    private void AddBegin2Listner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorBegin2);
    }

    /// <summary>
    /// A click that fails the label, phase or step check leaves this listener attached for the next
    /// click. A matching click closes the popup, starts Begin step 2 and swaps this listener for
    /// StartTutorBegin3 on the same clip.
    /// </summary>
    private void StartTutorBegin2(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == 1)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptBeginTutorial(2);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorBegin2);
            movieClip.addEventListener(MouseEvent.CLICK, StartTutorBegin3);
        }
    }

    /// <summary>
    /// Second link of the Begin chain: step 2 moves on to step 3, and no further listener is added.
    /// </summary>
    private void StartTutorBegin3(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.Begin && TutorialBuildingManager.curStepNumber == 2)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptBeginTutorial(3);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorBegin3);
        }
    }

    public void AddFirstTutorFirstBattle(float delay)
    {
        Invoke("AddFirstBattle2Listner", delay);
    }

    private void AddFirstBattle2Listner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorFirstBattle2);
    }

    /// <summary>
    /// FakeBattle step 1 moves on to step 2, and the listener removes itself.
    /// </summary>
    private void StartTutorFirstBattle2(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.FakeBattle && TutorialBuildingManager.curStepNumber == 1)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptFirstBattleTutorial(2);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorFirstBattle2);
        }
    }

    public void AddReturnTutorFirstBattle(float delay)
    {
        Invoke("AddReturnBattle4Listner", delay);
    }

    private void AddReturnBattle4Listner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorFirstBattle4);
    }

    /// <summary>
    /// FakeBattle step 3 moves on to step 4.
    /// </summary>
    private void StartTutorFirstBattle4(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.FakeBattle && TutorialBuildingManager.curStepNumber == 3)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptFirstBattleTutorial(4);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorFirstBattle4);
        }
    }
	
	public void AddReturnTutorFake2Battle(float delay)
    {
        Invoke("AddReturnTutorFake2Battle6Listner", delay);
    }

    private void AddReturnTutorFake2Battle6Listner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorFirstBattle6);
    }

    /// <summary>
    /// FakeBattle step 6 jumps to step 7.
    /// </summary>
    private void StartTutorFirstBattle6(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.FakeBattle && TutorialBuildingManager.curStepNumber == 6)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptFirstBattleTutorial(7);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorFirstBattle6);
        }
    }

    public void AddTutorBuilding(float delay)
    {
        Invoke("AddBuilding2Listner", delay);
    }

    private void AddBuilding2Listner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorBuilding2);
    }

    /// <summary>
    /// Unlike the others, this handler checks only the step number, so any phase at step 1 advances
    /// the building tutorial to step 2.
    /// </summary>
    private void StartTutorBuilding2(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        print(TutorialBuildingManager.phase + " " + TutorialBuildingManager.curStepNumber);
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.curStepNumber == 1)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptBuildingTutorial(2);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorBuilding2);
        }
    }

    public void AddTutorBuildFleet(float delay)
    {
        print("TUTORMF");
        Invoke("AddBuildFleet2Listner", delay);
    }

    private void AddBuildFleet2Listner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorBuildFleet2);
    }

    /// <summary>
    /// FirstFleet step 1 moves on to step 2.
    /// </summary>
    private void StartTutorBuildFleet2(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.FirstFleet && TutorialBuildingManager.curStepNumber == 1)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptBuildFleetTutorial(2);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorBuildFleet2);
        }
    }

    public void AddTutorRevenge(float delay)
    {
        Invoke("AddBuildRevengeListner", delay);
    }

    private void AddBuildRevengeListner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorRevenge);
    }

    /// <summary>
    /// Accepts any step in the Revenge phase and requests the following one. For example, step 4
    /// requests step 5.
    /// </summary>
    private void StartTutorRevenge(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.Revenge)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptRevengeTutorial(TutorialBuildingManager.curStepNumber+1);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorRevenge);
        }
    }

	public void AddTutorGradeArk(float delay)
    {
        Invoke("AddGradeArkListner", delay);
    }

    private void AddGradeArkListner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorGradeArk);
    }

    /// <summary>
    /// Same pattern as StartTutorRevenge, for the GradeArk phase.
    /// </summary>
    private void StartTutorGradeArk(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.GradeArk)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptGradeArkTutorial(TutorialBuildingManager.curStepNumber+1);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorGradeArk);
        }
    }


    public void AddTutorMissions(float delay)
    {
        Invoke("AddMissionsListner", delay);
    }

    private void AddMissionsListner()
    {
        MenuTutor.addEventListener(MouseEvent.CLICK, StartTutorMissions);
    }

    /// <summary>
    /// Same pattern, for the Missions phase: the current step plus one is requested.
    /// </summary>
    private void StartTutorMissions(CEvent e)
    {
        MovieClip movieClip = (MovieClip)e.currentTarget;
        if (movieClip.currentLabel.Contains("end") && TutorialBuildingManager.phase == TutorPhase.Missions)
        {
            this.CloseTutorMenu();
            this.tutorManager.ScriptMissionsTutorial(TutorialBuildingManager.curStepNumber+1);
            movieClip.removeEventListener(MouseEvent.CLICK, StartTutorMissions);
        }
    }
}
