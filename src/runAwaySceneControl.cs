/*
 * Runs a scripted cutscene of an ark escaping and arriving through portals. Start schedules
 * ShowWorker, which cross-fades from the first music to the loop music and starts the worker's
 * animation, then after OpenWindowDelay opens the window effect under the camera. Each public
 * method plays one named animation, swaps objects or sets a material, and relies on its fields
 * being assigned. Holding R or J calls Fade or ArkJump.
 */
using UnityEngine;
using System.Collections;

public class runAwaySceneControl : MonoBehaviour {

public GameObject Ark,ArkClone,fadeObj,fadeObj2,CamMain,Portal,Worker,enemyShips;
public AudioSource firstMusic,loopMusic,secondMusic,thirdMusic;
public GameObject comeObj,ArkComeClone,PortalCome,planet;
public Material newPlanetMaterial;

public float ShowWorkerDelay = 10.0f;
public float OpenWindowDelay = 2.0f;

	// Use this for initialization
	void Start () {
	
	Invoke ("ShowWorker", ShowWorkerDelay);
	}
	
	// Update is called once per frame
	void Update () {
	
	// GetKey is true on every frame the key is held, so holding R restarts the camera clip and
	// launches another cross-fade on each frame.
	if (Input.GetKey(KeyCode.R)) {
	
		Fade();
	
	}
	if (Input.GetKey(KeyCode.J)) {
	
		ArkJump();
	
	}
	}
	public void PlayFirstMusic () {
			firstMusic.Play();
			print ("firstplay");
	}
	void ShowWorker () {
	
	StartCoroutine (changeMusic (firstMusic, loopMusic));
	Worker.GetComponent<Animator>().SetBool ("start", true);
	
	Invoke ("OpenWindow", OpenWindowDelay);
	
	}
	public void goAway () {
	Fade ();
	Worker.GetComponent<Animator>().SetBool ("hide", true);
	}
	
	void OpenWindow () {
	
	CamMain.GetComponentInChildren<AwaySceneFlash>().OpenWindow();
	
	}
	void Fade () {
	
	CamMain.GetComponent<Animation>().Play("cam effect on ark");
	StartCoroutine (changeMusic (loopMusic, secondMusic));
	}
		
	
	
/// <summary>
/// Steps every 0.4 seconds, raising second by 0.4 and lowering first by 0.1. From full volume this
/// takes three steps (second goes 0.4, 0.8, then at least 1), which leaves first near 0.7 when it
/// is stopped.
/// </summary>
private IEnumerator changeMusic(AudioSource first,AudioSource second)
{
    second.volume = 0;
    second.Play();
    while (second.volume < 1 ) {
    	
    	first.volume -= 0.1f;
    	second.volume += 0.4f;
    	yield return new WaitForSeconds(0.4f);
    }
    print (first.name);
    first.Stop();
}
	public void enemyComing () {
	enemyShips.GetComponent<Animation>().Play ("flying danger");
	}
	public void enemyComingAgain () {
	enemyShips.GetComponent<Animation>().Play ("flying danger 1");
	}
	public void arkAway () {
	
	Ark.GetComponent<Animation>().Play ("ark away");
	fadeObj.GetComponent<Animation>().Play ("fadeToJump");
	}
	
	
	public void StartAnimCam () {
	
		CamMain.transform.parent = null;
		CamMain.GetComponent<TutorPictureController>().enabled = false;
		CamMain.GetComponent<Animation>().Play ("LookAtJump");
		// Because it is queued, unFade starts only after the clips already playing on fadeObj have
		// ended.
		fadeObj.GetComponent<Animation>().PlayQueued ("unFade");
	}
	

	public void hideArk () {
	
		Ark.SetActive(false);
		ArkClone.SetActive(true);
	
	}
	public void OpenPortal () {
	
	
		Portal.GetComponent<Animation>().Play ("open portal");
	
	}
	public void ArkJump () {
	
		ArkClone.GetComponent<Animation>().Play ("jumping ark");
	
	}
	public void ClosePortal () {
	
		Portal.GetComponent<Animation>().Play ("close portal");
	
	}
	public void FadeEnd () {
	
	fadeObj2.GetComponent<Animation>().Play ("fadeHorizont");
	
	}
	public void allShipsShoot () {
	// Loops over enemyShips and its siblings; DontRequireReceiver lets ships that lack extraShot
	// be skipped without an error.
	foreach (Transform ship in enemyShips.transform.parent) {
	
		ship.SendMessage ("extraShot", SendMessageOptions.DontRequireReceiver);
	
	}
	
	}
	
	public void ChangeEnvironment () {
	// Hides the whole hierarchy that enemyShips belongs to, not just that one object.
	enemyShips.transform.root.gameObject.SetActive(false);
	comeObj.SetActive(true);
	CamMain.GetComponent<Animation>().Stop();
	
	planet.GetComponent<Renderer>().material = newPlanetMaterial;
	
	CamMain.GetComponent<Animation>().Play ("look at coming");
	fadeObj2.GetComponent<Animation>().Play ("fade out");
	}
	
	public void OpenComePortal () {
	
		PortalCome.GetComponent<Animation>().Play ("open portal");
	
	}
	public void CloseComePortal () {
	
		PortalCome.GetComponent<Animation>().Play ("close portal");
	
	}
	public void ArkComing () {
	
	ArkComeClone.GetComponent<Animation>().Play ("jumping come ark ");
	}
}
