/*
 * Authenticates the local player on start and turns the result into a scene change or a failure
 * screen. On Android, GooglePlayConnection's result event is routed into ProcessAuthentication;
 * elsewhere, Social.localUser.Authenticate calls it directly. On success, the GCenter scene moves
 * on to Adapter. If the Base scene sees a different player id than last time, it destroys the
 * SoundForAll and Adapter objects and reloads GCenter. On failure, it shows the fail screen in
 * GCenter, or otherwise quits.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterConnect : MonoBehaviour {

	public GameObject failGC_Screen;
	private static string oldUserId;
	public GooglePlayConnectionResult connectResult;

	void Awake () {

	}

	void OnDestroy () {
		// The event is static, so unsubscribing stops it from calling back into a destroyed
		// component.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	public void Start() {

		if (Application.platform == RuntimePlatform.Android) {
			GooglePlayConnection.ActionConnectionResultReceived+= ActionConnectionResultReceived;

			// Disconnecting first makes each Start issue a fresh connect request.
			GooglePlayConnection.instance.disconnect ();
			GooglePlayConnection.instance.connect ();


		} else {
			Social.localUser.Authenticate (ProcessAuthentication);
		}

	}

	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		connectResult = result;
		if(result.IsSuccess) {
			ProcessAuthentication(true);
		} else {
			ProcessAuthentication(false);
			Debug.Log("Connection failed with code: " + result.code);
		}
	}

	private static System.Action<bool> aah;
		
	void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");	
			Debug.Log("UserName=" + Social.localUser.userName
				+ ", id=" + Social.localUser.id
				+ ", underage=" + Social.localUser.underage);


			
			bool isEqual;

			// isEqual becomes true when the id differs from the stored one; on the first login
			// oldUserId is null, so Equals returns false and isEqual is true.
			if (Social.localUser.id.Equals (oldUserId)) {
				isEqual = false;
			} else {
				isEqual = true;
			}

			// Static, so the id survives scene loads and is compared on the next authentication.
			oldUserId = Social.localUser.id; 


			if (Application.loadedLevelName.Equals ("GCenter")) {
				Debug.Log ("Load adapter from Game Center");
				Application.LoadLevel ("Adapter");
			}


			if ((Application.loadedLevelName.Equals ("Base")) && (isEqual)) {
				GameObject soundForAll = GameObject.Find ("SoundForAll");
				GameObject Adapter = GameObject.Find ("Adapter");
				DestroyImmediate (soundForAll);
				DestroyImmediate (Adapter);
				Application.LoadLevel ("GCenter");

			}


		} else {
			Debug.Log ("Failed to authenticate");
			Debug.Log ("Scene - " + Application.loadedLevelName);
			// Falls back to quitting when the failure happens outside GCenter or no fail screen is
			// assigned.
			if (Application.loadedLevelName.Equals ("GCenter") && (failGC_Screen != null)) {
				failGC_Screen.SetActive (true);
				ShowFailScreen.canQuit = true;
			} else {
				Application.Quit ();
			}
		}

	}



	void ProcessLoadedAchievements (IAchievement[] achievements) {
		if (achievements.Length == 0) {
			Debug.Log ("Error: no achievements found");
		}else {
			Debug.Log ("Got " + achievements.Length + " achievements");
		}

		Social.ShowAchievementsUI();

		Social.ReportProgress ("1",100, (bool result) => {
			if (result) {
				Debug.Log ("Successfully reported achievement progress");
			}
			else {
				Debug.Log ("Failed to report achievement");
			}
		});
	}
}
