/*
 * Holds handlers that load the Adapter scene, queue scale clips on logo objects found by name, and
 * play sounds by index from SoundForAll.
 */
using UnityEngine;

public class HollyWoodEffectInAdapter : MonoBehaviour {

	public GameObject adapter;
	public GameObject loadingPref;

	void Start () {
	}

	void AdapterOn () {
		Debug.LogError("Coment some line...2");
	}

	void LoadAdapter () {
		Application.LoadLevel("Adapter");
	}

	void LoadingScreenOn () {
		// The loading screen is queued only when its animation is idle and no AdaptersManager
		// exists in the scene.
		if(!loadingPref.GetComponent<Animation>().isPlaying && FindObjectOfType<AdaptersManager>() == null) {
			loadingPref.GetComponent<Animation>().PlayQueued("loadingOn");
		}
	}

	void StartScaleAster () {
		GameObject.Find("logo_aster").GetComponent<Animation>().PlayQueued("MoreMoreScale1");
	}

	void StartScaleShips () {
		GameObject.Find("logo_ships").GetComponent<Animation>().PlayQueued("MoreMoreScale");
	}

	void StartScaleBg () {
		GameObject.Find("logo_bg").GetComponent<Animation>().PlayQueued("MoreMoreScale1");
	}

	void StartSound(int num) {
		GameObject temp = GameObject.Find("SoundForAll");
		temp.GetComponent<AudioSource>().PlayOneShot(temp.GetComponent<SoundContainer>().sound[num]);
	}

	public void Intro1 () {
	}

	public void Intro2 () {
	}

	public void Intro3 () {
	}
}
