/*
 * Drives the failed-login screen. Awake sets platform text: an iPhone Game Center login prompt,
 * otherwise a Google Play connecting message. Once GameCenterConnect sets the static canQuit,
 * Update acts on taps: on Android a tap after 7 seconds quits, and on iPhone a tap opens Game
 * Center.
 */
using UnityEngine;

public class ShowFailScreen : MonoBehaviour {

	// Use this for initialization


	void Awake () {

		// canQuit is static and outlives scene loads, so it is cleared each time the screen
		// starts.
		canQuit = false;

		if (textMesh != null) {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				texture.SetActive (true);
				textMesh.text = "GAME CENTER AUTHENTICATION FAILED" + '\n' + "(TAP TO OPEN GAME CENTER AND LOG IN)";
			} else {
				texture.SetActive (false);
				textMesh.text = "CONNECTING TO GOOGLE PLAY SERVICE..." + '\n';
			}

		}
			



	}

	public TextMesh textMesh;
	public static bool canQuit;
	public GameObject texture;

	private float timer;

	void Update () {

		if (canQuit) {
			// The timer only advances while canQuit is set and is reset to 0 when quitting.
			timer = timer + Time.deltaTime;
			if (timer > 7 && Application.platform == RuntimePlatform.Android) {
				if (textMesh != null) {
					textMesh.text = "Connecting to google play service..." + '\n' + 
						"(tap to exit and check PLAY GAMES)";			
				}

				if (Input.GetMouseButtonDown (0)) {
					canQuit = false;
					timer = 0;
					Application.Quit ();
				}

			}


			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				if (Input.GetMouseButtonDown (0)) {
					Application.OpenURL("gamecenter:");
				}			
			}
		}





	}
}
