/*
 * Runs a demo screen's overlay sequence on a shared Flash-rendered stage. Start builds the clips;
 * unless a tutorial is needed, an intro panel appears after seven seconds. Its button reverses the
 * panel, flies the camera and shows a continue panel, whose button flies on and shows the intro
 * again three seconds later. Separately, the public StartTimer counts twenty seconds down on a
 * timer clip, then shows a red backdrop and a warning whose battle button closes them and starts
 * the loading animation. Steps are chained by Invoke delays and clip frame scripts, and the link
 * buttons share one mouseClick flag.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;

public class DemoFlashGui : MonoBehaviour
{
	
	/// <summary>
	/// Taken from the overlay camera behaviour on FlashGUI_QuickMenuHandler; every clip here is
	/// added to and removed from this stage.
	/// </summary>
	private Stage stage;
	MovieClip startBattle;
	public AudioSource buttonsAudio;
	public AudioSource guiAudio;
	public AudioClip woob;
	public AudioClip buttonClick;
	
	public GameObject AboutObj;
	
	private MovieClip continueToBattle;
	/// <summary>
	/// True between a link button's press and its release handler, so hover enter and leave do not
	/// overwrite the pressed frame.
	/// </summary>
	private bool mouseClick;
	
	public GameObject loadingPref;
	MovieClip timer;
	MovieClip warning;
	
	/// <summary>
	/// Seconds left on the countdown; OnTimer shows it and decrements it once per tick.
	/// </summary>
	float startTime;
	
	MovieClip redBG;
	
	/// <summary>
	/// Set by SetPostDone; once true, ContEnd no longer wires the post button and presses on it do
	/// nothing.
	/// </summary>
	bool ShareInThisSession;
	
	void Start ()
	{
		 ShareInThisSession = false;
		buttonsAudio = GameObject.Find("SoundForButtons").GetComponent<AudioSource>();
		guiAudio = GameObject.Find("SoundForGui").GetComponent<AudioSource>();
		// GetComponent is called on what Find returns, so if any of these three objects is absent,
		// Start throws a NullReferenceException before any clip is built.
		stage = GameObject.Find("FlashGUI_QuickMenuHandler").GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		
		startBattle = new MovieClip("FlashGUI/animationSources/startDemo.swf:planetMenu");
		// Placed at the bottom-right corner and scaled by screen height, e.g. a 768-pixel-high
		// screen gives 768/1536*0.6 = 0.3.
		startBattle.x = Screen.width;
		startBattle.y = Screen.height;
		startBattle.scaleX = ((float)Screen.height / 1536f) * 0.6f;
		startBattle.scaleY = startBattle.scaleX;
		startBattle.looping = false;
		// Held on frame one until StartAnimation plays its "play" label.
		startBattle.gotoAndStop(1);
		stage.addChild(startBattle);
		
		if(!UniverseSystemInfo.needTutor){
			// Starts the intro loop; while a tutorial is pending, the panel stays parked on frame
			// one.
			Invoke("StartAnimation",7);
		}
		
		
		continueToBattle = new MovieClip("FlashGUI/animationSources/startDemo.swf:continue");
		continueToBattle.x = Screen.width;
		continueToBattle.y = Screen.height/2;
		continueToBattle.scaleX = ((float)Screen.height / 1536f)*1f;
		continueToBattle.scaleY = continueToBattle.scaleX;
		continueToBattle.looping = false;
		continueToBattle.gotoAndStop(1);
		// ContEnd wires the link buttons each time the clip reaches its "contEnd" frame.
		continueToBattle.addFrameScript("contEnd", ContEnd);
		stage.addChild(continueToBattle);
	
		// warning flash
		timer = new MovieClip("FlashGUI/animationSources/warning_new.swf:timer1");
		timer.x = Screen.width;
		timer.y = 0;
		timer.scaleX = ((float)Screen.height / 1536f);
		timer.scaleY = timer.scaleX;
		// The timer, warning and backdrop are only put on the stage later, by StartTimer, OnTimer
		// and OnWarning.
		timer.looping = false;
		
		warning = new MovieClip("FlashGUI/animationSources/warning_new.swf:main");
		warning.x = Screen.width/2;
		warning.y = Screen.height/2;
		warning.scaleX = ((float)Screen.height / 1536f);
		warning.scaleY = warning.scaleX;
		warning.looping = false;
		// Both the warning and the backdrop call initializeButtons on their "init" frame, which
		// looks up the warning's battle child either way.
		warning.addFrameScript("init",initializeButtons);
		
		redBG = new MovieClip("FlashGUI/animationSources/warning_new.swf:bg");
		redBG.x = 0;
		redBG.y = 0;
		redBG.scaleX = ((float)Screen.width/2048);
        // Stretched separately on each axis, e.g. a 1280x768 screen gives 0.625 by 0.5.
        redBG.scaleY = ((float)Screen.height / 1536f);
		redBG.looping = false;
		redBG.addFrameScript("init",initializeButtons);
		
		// With a start of twenty, the display runs from 00:20 down to 00:00 over twenty-one ticks.
		startTime = 20;
		
		
		if (!UniverseSystemInfo.needTutor) {
			Camera.main.GetComponent<AudioSource>().Play();	
		}
		
		
	}
	
	/// <summary>
	/// delay is the number of seconds before the first tick, while the clip's "start" label plays
	/// at once; the clip is added only if it is not already on the stage.
	/// </summary>
	public void StartTimer (int delay)
	{
		if(!stage.contains(timer)){
			stage.addChild(timer);
		}
		timer.gotoAndPlay("start");
		guiAudio.PlayOneShot(woob);
		// Ticks once a second until OnTimer cancels it.
		InvokeRepeating("OnTimer",delay,1);
	}
	
	void OnTimer() {
		if(startTime>=0){
			if(!stage.contains(timer)){
				stage.addChild(timer);
			}
			string text=string.Empty;
			// Below ten a leading zero is added by hand, e.g. 7 gives "00:07", and the clip
			// switches to its "blink" frame.
			if(startTime<10){
				timer.gotoAndStop("blink");
				text="00:0"+startTime;
			} else {
				text="00:"+startTime;
			}
			timer.getChildByName<MovieClip>("text").getChildByName<TextField>("timer").text=text;
			startTime--;
		}else{
            // Reached on the tick after 00:00, when the value is -1: the repeat stops, the timer
            // leaves the stage and the warning takes over.
            CancelInvoke("OnTimer");
			stage.removeChild(timer);
			OnWarning();
		}
	}
	
	void OnWarning()
	{
		stage.addChild(redBG);
		stage.addChild(warning);
		// This object's own AudioSource, which battleButtonDispatcher later stops.
		GetComponent<AudioSource>().Play();
		warning.gotoAndPlay("start");
		
	}
	
	void initializeButtons(CEvent e){
		warning.getChildByName<MovieClip>("battle").addEventListener(MouseEvent.MOUSE_DOWN,battleButtonDispatcher);
	}
	
	void battleButtonDispatcher(CEvent e){
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		MovieClip btn = warning.getChildByName<MovieClip>("battle");
		// closeWarning runs when the button's click animation reaches its "end" frame, so the
		// warning only reverses after the click has played out.
		btn.addFrameScript("end", closeWarning);
		stage.removeChild(redBG);
		GetComponent<AudioSource>().Stop();
		GameObject.Find("SoundForAll").GetComponent<AudioSource>().Stop();
	}
	
	void closeWarning(CEvent c) {
		warning.playBackwards();
		// Gives the reversed clip 0.7 seconds to play before removeStageWarning takes it off the
		// stage.
		Invoke("removeStageWarning",0.7f);
	}
	
	void removeStageWarning () {
		// PlayQueued starts "loadingOnBattle" only after any animation already playing on the
		// prefab.
		loadingPref.SetActive(true);
		loadingPref.GetComponent<Animation>().PlayQueued("loadingOnBattle");
		stage.removeChild(warning);
	}

	
	/// <summary>
	/// Only plays press feedback; the intro panel moves on when the button's "endClick" frame calls
	/// hideStartAfterClick.
	/// </summary>
	void clickToStart(CEvent e) {
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
		
	}
	
	void clickToContinue(CEvent e) {
		((MovieClip)e.currentTarget).gotoAndPlay("click");
		buttonsAudio.PlayOneShot(buttonClick);
	}
	
	void hideStartAfterClick (CEvent e) {
		Invoke("PlayBackStart",0.35f);
	}
	
	void hideContinueAfterClick (CEvent e) {
		continueToBattle.playBackwards();
		Camera.main.GetComponent<CameraFlyDemo>().ContinueFly();
		GameObject.Find("SoundForAll").GetComponent<AudioSource>().Stop();

		if(!UniverseSystemInfo.needTutor){
			// Arms StartAnimation again, so without a tutorial the intro and continue panels keep
			// cycling.
			Invoke("StartAnimation",3);
		}
	}
	
	void StartAnimation () {
		guiAudio.PlayOneShot(woob);
		startBattle.gotoAndPlay("play");

		// The button is wired here rather than in Start, so it only responds once the panel has
		// started playing.
		startBattle.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.MOUSE_DOWN, clickToStart);
		startBattle.getChildByName<MovieClip>("button1").addFrameScript("endClick", hideStartAfterClick);
	}
	
	void ContinueAnimation () {
		guiAudio.PlayOneShot(woob);
		continueToBattle.gotoAndPlay("play");
		
		continueToBattle.getChildByName<MovieClip>("button1").addEventListener(MouseEvent.MOUSE_DOWN, clickToContinue);
		continueToBattle.getChildByName<MovieClip>("button1").addFrameScript("endClick", hideContinueAfterClick);
	}
	
	void PlayBackStart () {
		startBattle.playBackwards();
		// The camera flies to AboutObj while the panel reverses; ContinueAnimation follows 1.45
		// seconds later.
		Camera.main.GetComponent<CameraFlyDemo>().FlyTo(AboutObj);
		Invoke("ContinueAnimation",1.45f);
		
	}
	
	void PlayBackContinue () {
		Application.LoadLevel("Battlefield");
	}
	
	
	void ContEnd (CEvent e) {
		
		// Each link child starts on "up" and gets four handlers: press shows "down" and sets
		// mouseClick, enter and leave change frames only while not pressed, and release resets it
		// and acts.
		continueToBattle.getChildByName<MovieClip>("website").gotoAndStop("up");
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		continueToBattle.getChildByName<MovieClip>("website").addEventListener(MouseEvent.MOUSE_UP,linkGoSite);
		
		
		continueToBattle.getChildByName<MovieClip>("facebook").gotoAndStop("up");
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
		continueToBattle.getChildByName<MovieClip>("facebook").addEventListener(MouseEvent.MOUSE_UP,linkGoFacebook);
		
		// Skipped once sharing is done, so the post button keeps its "done" frame.
		if(!ShareInThisSession){
			continueToBattle.getChildByName<MovieClip>("post").gotoAndStop("up");
			continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
			continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
			continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
			continueToBattle.getChildByName<MovieClip>("post").addEventListener(MouseEvent.MOUSE_UP,linkPostFacebook);
		}
		
		if(UniverseSystemInfo.kickStarterAvaliable){

			continueToBattle.getChildByName<MovieClip>("kickStarter").gotoAndStop("up");
			continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
			continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_ENTER,linkOver);
			continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
			continueToBattle.getChildByName<MovieClip>("kickStarter").addEventListener(MouseEvent.MOUSE_UP,linkKS);
		} 

	}
	
	void linkOver (CEvent e) {
		if(!mouseClick)
			((MovieClip)e.currentTarget).gotoAndStop("down");
	}
	
	void linkLeave (CEvent e) {
		if(!mouseClick)
			((MovieClip)e.currentTarget).gotoAndStop("up");
	}
	
	/// <summary>
	/// Press handler shared by all link buttons; the pressed frame holds until a release handler
	/// clears mouseClick.
	/// </summary>
	void linkWhite (CEvent e) {
		((MovieClip)e.currentTarget).gotoAndStop("down");	
		mouseClick = true;
	}
	
	void linkGoSite (CEvent e) {
		((MovieClip)e.currentTarget).gotoAndStop("up");	
		mouseClick = false;
		Application.OpenURL("http://www.game-site.example/");
	}
	
	void linkGoFacebook (CEvent e) {
		((MovieClip)e.currentTarget).gotoAndStop("up");	
		mouseClick = false;
		Application.OpenURL("http://social-page.example/game");
	}
	
	void linkPostFacebook (CEvent e) {
		// Only shows the "sharing" frame and clears mouseClick; SetPostButtonBack or SetPostDone
		// moves the button on from that frame.
		if(!ShareInThisSession){
			((MovieClip)e.currentTarget).gotoAndStop("sharing");	
			mouseClick = false;
		}
	}
	
	void linkKS (CEvent e) {
		// The flag is checked again at click time as well as when ContEnd wires the button.
		if(UniverseSystemInfo.kickStarterAvaliable){
			((MovieClip)e.currentTarget).gotoAndStop("up");	
			mouseClick = false;
			Application.OpenURL(UniverseSystemInfo.kickStarterUrl);
		}
	}
	
	/// <summary>
	/// Returns the post button to "up" unless sharing has already been marked done.
	/// </summary>
	public void SetPostButtonBack (){
		if(continueToBattle.getChildByName<MovieClip>("post")!=null && !ShareInThisSession){
			continueToBattle.getChildByName<MovieClip>("post").gotoAndStop("up");	
		}
	}
	/// <summary>
	/// Marks sharing done for this component's lifetime, shows "done" and detaches all four post
	/// handlers, so later presses and hovers do nothing.
	/// </summary>
	public void SetPostDone (){
		if(continueToBattle.getChildByName<MovieClip>("post")!=null){
			ShareInThisSession = true;
			continueToBattle.getChildByName<MovieClip>("post").gotoAndStop("done");	
			continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_DOWN,linkWhite);
			continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_ENTER,linkOver);
			continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_LEAVE,linkLeave);
			continueToBattle.getChildByName<MovieClip>("post").removeEventListener(MouseEvent.MOUSE_UP,linkPostFacebook);
		}
	}
}
