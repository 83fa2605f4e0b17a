/*
 * Shows and hides a carrier object harv behind a lens flare. showCarrier and hideCarrier each stop
 * the other coroutine before starting their own, so only one of them runs; the W and E keys also
 * call them. Showing resets the transform to startPos and startRot, ramps the flare up to
 * maxBrightness, turns on the particles and harv at the peak, then fades the flare out. Hiding
 * queues the clip named MapRes plus carrierNum plus Carrier, and Teleport hands harv to the portal
 * station's TeleportEffect.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class CarrierAnimation : MonoBehaviour {

	public GameObject harv;
	public GameObject particleObj;
	public LensFlare flareObj;
	public bool showedCarrier;

	public float speedFlare = 0.1f;
	public float maxBrightness = 3f;
	public int carrierNum = 1;
	public float maxSpeed = 1.5f;
	public float accelerationTime = 1f;

	public Vector3 startPos;
	public Quaternion startRot;

	void Awake () {
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.W)) {
			showCarrier();
		}
		if(Input.GetKeyDown(KeyCode.E)) {
			hideCarrier();
		}
	}

	public void showCarrier() {
		StopCoroutine("hideCarrierC");
		StartCoroutine("showCarrierC");
	}

	public void hideCarrier() {
		StopCoroutine("showCarrierC");
		StartCoroutine("hideCarrierC");
	}

	public IEnumerator showCarrierC() {
		transform.position = startPos;
		transform.rotation = startRot;
		showedCarrier = true;
		flareObj.gameObject.SetActive(true);
		flareObj.brightness = 0;
		// Brightness changes per frame, not per second: with speedFlare 0.1 and maxBrightness 3
		// the rise takes about 30 frames.
		while(flareObj.brightness < maxBrightness) {
			flareObj.brightness += speedFlare;
			yield return new WaitForEndOfFrame();
		}
		
		particleObj.GetComponent<ParticleSystem>().Clear();
		particleObj.SetActive(true);
		harv.SetActive(true);

		// The fall runs at half the rate, so it takes about twice as many frames as the rise.
		while(flareObj.brightness > 0) {
			flareObj.brightness -= speedFlare * 0.5f;
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.2f);
		flareObj.gameObject.SetActive(false);
	}

	public IEnumerator hideCarrierC() {
		harv.SetActive(true);
		showedCarrier = false;
		yield return new WaitForEndOfFrame();
		// With carrierNum 1 the queued clip is MapRes1Carrier.
		GetComponent<Animation>().PlayQueued("MapRes" + carrierNum + "Carrier");
	}

	void Teleport () {
		// Takes the first entry whose exact type is PortalStationController and uses its
		// TeleportEffect.
		TeleportEffect tpEffect = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(PortalStationController))).GetComponent<TeleportEffect>();
		tpEffect.Teleport(harv, 2f, true);
	}

	IEnumerator Teleport_C () {
		showedCarrier = false;
		particleObj.SetActive(true);
		flareObj.gameObject.SetActive(true);
		flareObj.brightness = 0;
		while(flareObj.brightness < maxBrightness) {
			flareObj.brightness += speedFlare;
			yield return new WaitForEndOfFrame();
		}
		
		particleObj.GetComponent<ParticleSystem>().Clear();
		particleObj.GetComponent<ParticleSystem>().Play();
		harv.SetActive(false);

		while(flareObj.brightness > 0) {
			flareObj.brightness -= speedFlare * 0.5f;
			yield return new WaitForEndOfFrame();
		}
		flareObj.gameObject.SetActive(false);
	}
}
