/*
 * Relays parameterless calls to a runAwaySceneControl. Each private method forwards to one method
 * of control, and Space triggers allShipsShoot from Update. DrawNothing and LoadingFade act
 * directly instead of forwarding.
 */
using UnityEngine;

public class cameraJumpControl : MonoBehaviour
{
	public runAwaySceneControl control;

	public GameObject LoadingPref;

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			this.allShipsShoot();
		}
	}

	private void ChangeArk()
	{
		this.control.hideArk();
	}

	private void LookAtPortal()
	{
		this.control.OpenPortal();
	}

	private void LookAtJump()
	{
		this.control.ArkJump();
	}

	private void FinalLook()
	{
		this.control.ClosePortal();
	}

	private void FinalFade()
	{
		this.control.FadeEnd();
	}

	private void enemyComing()
	{
		this.control.enemyComing();
	}

	private void enemyComingAgain()
	{
		this.control.enemyComingAgain();
	}

	private void trueArkAway()
	{
		this.control.arkAway();
	}

	private void playMusic()
	{
		this.control.PlayFirstMusic();
	}

	private void allShipsShoot()
	{
		this.control.allShipsShoot();
	}

	private void ChangeEnvironment()
	{
		this.control.ChangeEnvironment();
	}

	private void OpenComePortal()
	{
		this.control.OpenComePortal();
	}

	private void CloseComePortal()
	{
		this.control.CloseComePortal();
	}

	private void ArkComing()
	{
		this.control.ArkComing();
	}

	/// <summary>
	/// A culling mask of 0 renders no layers, so this camera shows nothing.
	/// </summary>
	private void DrawNothing()
	{
		base.GetComponent<Camera>().cullingMask = 0;
		// Sets onceCheckUpdate and turns Demo off before calling AdaptersManager's Awake again on
		// its instance, so that Awake sees the new values.
		AdaptersManager.Instance().onceCheckUpdate = true;
		UniverseSystemInfo.Demo = false;
		// Stores canSkipRolik = 1 and writes PlayerPrefs to disk at once.
		PlayerPrefs.SetInt("canSkipRolik", 1);
		PlayerPrefs.Save();
		AdaptersManager.Instance().Awake();
	}

	private void LoadingFade()
	{
		// Plays the clip "loadingOnRun" on LoadingPref's Animation, which LoadingPref must carry.
		this.LoadingPref.GetComponent<Animation>().Play("loadingOnRun");
	}
}
