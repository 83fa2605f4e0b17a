/*
 * Keeps this particle object in front of the main camera every frame.
 */
using UnityEngine;

public class Particles : MonoBehaviour {
	
	CameraFlyDemo _sf;
	CameraFly _sfg;

	public bool  rolik;

	ParticleSystemRenderer particleSys;

	// Use this for initialization
	void Start () {
		// CameraFlyDemo is looked up only when rolik is false; whenever it is not found, CameraFly
		// is used instead.
		if(!rolik) {
			_sf =  Camera.main.GetComponent<CameraFlyDemo>();
		}
		if(_sf == null) {
			_sfg =  Camera.main.GetComponent<CameraFly>();
		}
		particleSys = GetComponent<ParticleSystemRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Camera.main != null) {
			if(!rolik) {
				if(_sf != null) {
					// The distance ahead of the camera is the orbit radius of whichever camera
					// script was found, while rolik uses a fixed 0.1.
					gameObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * _sf.orbitRadius;
				}
				else {
					gameObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * _sfg.orbitRadius;

					// The camera velocity scale drops from 0.1 to 0.01 when the previous menu
					// state is Battle.
					if(MainShopMenu.previousMenuState != MainShopMenu.PreviousMenuState.Battle) {
						particleSys.cameraVelocityScale = 0.1f;
					}
					else {
						particleSys.cameraVelocityScale = 0.01f;
					}
				}
			}
			else {
				if(Camera.main != null) {
					gameObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 0.1f;
				}
			}
		}
	}
}
