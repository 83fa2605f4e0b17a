/*
 * Orbits a camera around a selected building by parenting it to a "Container" pivot object and
 * placing it at pivot plus a spherical offset. Update reads pinch, scroll wheel and swipe input,
 * eases the real radius toward a target radius, and decays swipe velocity into latitude and
 * longitude changes. A tap on a layer-15 building is held as pending and, once released, is handed
 * to clip.PrepareAndFly. FlyTo runs the Flying coroutine, which glides the pivot and camera to the
 * new building and opens its menu. Centering re-aims the camera, and SetPosToSpher rebuilds the
 * spherical state from the camera's local position. The flags flying, isMenuOpen, isCanPress and
 * view decide which of these paths run.
 */
using UnityEngine;
using System;
using System.Collections;
using pumpkin.events;
using System.Collections.Generic;

public class CameraFly : MonoBehaviour
{
	public float sensivity = 1.0f;
	public float orbitRadius = 1.0f;
	public float damping = 5.0f;
	/// <summary>
	/// Has two uses: it keeps latitude this far from both poles, and it is the speed below which
	/// swipe velocity stops moving the camera.
	/// </summary>
	private float boundary = 0.005f;
	
	public AnimationCurve movementCurve;
	public GameObject InteractiveObjectsContainer;
	
	public Transform target;
	public GameObject realTarget;
	
	public  bool flying=false;
	public Transform oldTarget;
	public Transform newTarget;
	
	public Transform far;
	
	private float startTime;
	/// <summary>
	/// Target radius set by pinch and scroll; Update eases orbitRadius toward it while the two
	/// differ by more than 0.4.
	/// </summary>
	public float orbitRadius2;
	
	public bool isMenuOpen=false;

	/// <summary>
	/// orbitRadius2 as it was when the second finger touched down, so each pinch is measured from
	/// that start and does not add up frame by frame.
	/// </summary>
	public float oldOrbRad = 0;

	public float sensivityZoom;
	public bool changeRadius = false;
	
	public float maxOrbitRadius = 6f;
	public float minOrbitRadius = 3.5f;

	private float latitudeSensivity;
	private float longitudeSensivity;
	
	private float latitude;
	private float longitude;
	private Vector3 relativePosition;
	
	/// <summary>
	/// x is added to latitude and y to longitude each frame, in radians per second, then damped.
	/// </summary>
	private Vector2 velocity;
	
	public float dt;
	public float flyTime;
	
	public Vector2 firstTouchPos = Vector2.zero;
	public Vector2 secondTouchPos = Vector2.zero;
	
	public bool tutor;
	
	public MainMovieClipBehaviour clip;

	/// <summary>
	/// While true, Update skips orbiting, pinch zoom and building taps.
	/// </summary>
	public static bool view = false;
	/// <summary>
	/// Field-of-view offset from 60 degrees; it grows while the radius eases and decays back to
	/// zero.
	/// </summary>
	public float deltaFieldView = 0;
	public float maxAbsDeltaFOV = 20;

	public bool isCanPress;
	/// <summary>
	/// Also true while a building tap is pending (flyBool), not only during a flight.
	/// </summary>
	public bool isCamBusy
	{
		get{
			return (flying || flyBool);
		}
	}
	
	public LayerMask mask;
	/// <summary>
	/// Latitude is the polar angle from +Y and longitude runs in the XZ plane from +X toward +Z.
	/// Example: latitude PI/2, longitude 0, radius 2 gives (2, 0, 0).
	/// </summary>
	private Vector3 SphericalToCartesian(float longitude, float latitude, float radius)
	{
		var x = radius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
		var y = radius * Mathf.Cos(latitude);
		var z = radius * Mathf.Sin(latitude) * Mathf.Sin(longitude);
		return new Vector3(x,y,z);
	}
	/// <summary>
	/// Converts a pivot-relative position back into radius, longitude and latitude, so orbiting
	/// continues from where the camera really is; it also sets orbitRadius2 to match, so no zoom
	/// easing starts.
	/// </summary>
	private void SetPosToSpher(Vector3 curPoint){
		orbitRadius = curPoint.magnitude;
		orbitRadius2 = orbitRadius;
		longitude = GetLongitude(curPoint);
		latitude = GetLatitude(curPoint);
		relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
		
	}
	public void SetUpgradePos(){
		startCamLocalPos = gameObject.transform.localPosition;
		
		startCamRot = gameObject.transform.rotation;
	}
	
	
	/// <summary>
	/// Angle between the full vector and up, in radians, so the range is 0 to PI.
	/// </summary>
	private float GetLatitude(Vector3 positionObj)
	{
		var vectorXZ = positionObj;
		float latitude = Vector3.Angle(Vector3.up,vectorXZ);
		latitude *= Mathf.Deg2Rad;
		return latitude;
	}
	
	
	/// <summary>
	/// Atan2 returns -PI..PI, and results that are not positive are moved up by 2PI. Example: (0,
	/// 0, -1) gives -PI/2, which becomes 3PI/2; an exact 0 becomes 2PI.
	/// </summary>
	private float GetLongitude(Vector3 positionObj)
	{
		var vectorXZ = positionObj;
		float longitude = Mathf.Atan2(vectorXZ.z, vectorXZ.x);
		longitude = longitude > 0.0f ? longitude : (2.0f * Mathf.PI + longitude);
		return longitude;
	}
	
	public Vector3 AdditionalVector()
	{
		var x = orbitRadius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
		var y = orbitRadius * Mathf.Cos(latitude);
		var z = orbitRadius * Mathf.Sin(latitude) * Mathf.Sin(longitude);
		return new Vector3(x,y,z);
	}
	
	
	
	/// <summary>
	/// Does nothing while flying. The target needs children named "start point1" and "start
	/// point2". Picking the same building again only replays the glide and opens its menu after 0.1
	/// s. A new building first hides the old one's upgrade UI when that building is level 0 and
	/// NORMAL, then opens the menu after 0.5 s.
	/// </summary>
	public void FlyTo(GameObject _target){
		if(!flying){

			Transform sp1 = _target.transform.FindChild("start point1");
			Transform sp2 = _target.transform.FindChild("start point2");
			// Keeps the start point whose direction from the target is closer to the direction
			// from the camera to the target, so the camera lands on its own side.
			if(Vector3.Angle(_target.transform.position - gameObject.transform.position, _target.transform.position - sp1.position) > Vector3.Angle(_target.transform.position - gameObject.transform.position, _target.transform.position - sp2.position))
			{
				sp1 = sp2;
			}
			startCamLocalPos = sp1.position - _target.transform.position;
			startCamRot = sp1.rotation;
			if(_target.transform!=newTarget){
				isMenuOpen = false;
				oldTarget = target;
				AudioListCamera.container.Play(AudioListCamera.container.flight);
				Build_Upgrade bu = oldTarget.GetComponentInChildren<Build_Upgrade>();
				if(bu!=null && oldTarget.GetComponent<AbstractEconomicsObjectController>()!=null){
					if(oldTarget.GetComponent<AbstractEconomicsObjectController>().Model.Level==0 && oldTarget.GetComponent<AbstractEconomicsObjectController>().Model.state == State.NORMAL)
						bu.Hide();
				}
				
				newTarget = _target.transform;
				StartCoroutine("Flying");
				Invoke("OpenMenu", 0.5f);
			}else{
				StartCoroutine("Flying");
				Invoke("OpenMenu", 0.1f);
			}
		}
	}
	
	/// <summary>
	/// dt is elapsed seconds and movementCurve runs over 0..flyTime, so curveVal rises from 0 to 1.
	/// The pivot blends from the old to the new target, and the camera's local pose blends toward
	/// the chosen start point. After the loop, CamForMenu makes newTarget the orbit target and
	/// turns off presses.
	/// </summary>
	private IEnumerator Flying()
	{
		flying = true;
		view = false;
		Vector3 oldLocPos = gameObject.transform.localPosition;
		Quaternion oldLocRot = gameObject.transform.rotation;
		oldTarget = target;
		startTime = Time.time;
		dt = Time.time - startTime;
		MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Building;
		selectionController.blinking(newTarget.gameObject);
		while(dt<=flyTime)
		{
			dt = Time.time - startTime;
			float curveVal = movementCurve.Evaluate(dt);
			realTarget.transform.position = oldTarget.position*(1f-curveVal) + newTarget.position*curveVal;
			gameObject.transform.localPosition = Vector3.Lerp(oldLocPos, startCamLocalPos, curveVal);
			gameObject.transform.localRotation = Quaternion.Lerp(oldLocRot, startCamRot, curveVal);
			
			yield return new WaitForEndOfFrame();
		}
		
		// The menu may already be open from the Invoke that FlyTo scheduled; OpenMenu cancels that
		// Invoke when it runs here.
		if(!isMenuOpen)
		{
			OpenMenu();
		}
		
		CamForMenu();
		flying = false;
	}
	
	public selectionController selection;
	public  Vector3 startCamLocalPos;
	private Quaternion startCamRot;
	
	
	/// <summary>
	/// flying starts true, so Update does not orbit until a method that clears it runs. On iPhone,
	/// sensitivity drops to a tenth.
	/// </summary>
	public void Start()
	{
		flying = true;
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			sensivity*=0.1f;
		}
		selection = GetComponent<selectionController>();
		
		view = false;
		
		orbitRadius2 = orbitRadius;
		GameObject contObj = new GameObject("Container");
		
		isMenuOpen = false;
		isCanPress = false;
		if(!tutor){
			// Outside the tutorial the pivot starts at the MainShipController object; in the
			// tutorial it starts at the "Mothership" child.
			contObj.transform.position = InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject.transform.position;
			target = InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject.transform;
		}else{
			contObj.transform.position = InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform.position;
			target = InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform;
		}
		realTarget = contObj;
		realTarget.transform.position = target.position;
		// The camera becomes a child of the pivot, so its local position is the orbit offset the
		// fly and centering code blends.
		transform.parent = contObj.transform;
		transform.localPosition = new Vector3(3.7052f,6.872403f,-1.608923f);
		
		transform.localEulerAngles = new Vector3(57.60085f,293.297f,0);
		newTarget = target;

		oldTarget = target;

		// Vertical sensitivity is horizontal divided by height/width. Example: 1080x1920 gives a
		// ratio of 0.5625, so it is about 1.78 times the horizontal value.
		float aspectRatio = (float)Screen.currentResolution.height / (float)Screen.currentResolution.width;
		longitudeSensivity = sensivity;
		latitudeSensivity = longitudeSensivity / aspectRatio;
		
		// Replaces any curve set in the inspector with an ease from (0, 0) to (flyTime, 1).
		movementCurve = AnimationCurve.EaseInOut(0, 0, flyTime, 1);
		
		longitude = -45.0f * Mathf.Deg2Rad;
		latitude = 75.0f * Mathf.Deg2Rad;
		
		relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
		
		velocity = Vector2.zero;
		if(tutor){

			GetComponentInChildren<AnimatedTextScript>().setNextSpeach("Resource buildings");
			GetComponentInChildren<AnimatedTextScript>().playPopup();
		}

		// Tap raycasts hit only layer 15.
		mask = 1<<15;
	}


	private void FlyToOverview(){
		QuickMenuHandlerScript.quickMenu.InitOnOverview();
	}

	public float sensRelativeSwipe = 0.05f;

	private void Update()
	{
		
		if(!CameraFly.view){
			if(isCanPress){
				if (Input.touchCount > 0)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						// Vector2.zero marks "no finger recorded", and the pinch code checks for
						// it.
						firstTouchPos = Input.GetTouch(0).position;
					}
					if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
					{
						firstTouchPos = Vector2.zero;
					}
				}
				
				if(Input.touchCount==2)
				{
					if(Input.GetTouch(1).phase == TouchPhase.Began)
					{
						secondTouchPos = Input.GetTouch(1).position;
						oldOrbRad = orbitRadius2;
					}
					if(TutorialBuildingManager.tutorEnded && firstTouchPos!=Vector2.zero && secondTouchPos!=Vector2.zero)
					{
						if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
						{
							Debug.Log("Moving first - "+firstTouchPos+" second - "+secondTouchPos);
							float startFigerDist = Vector2.Distance(firstTouchPos, secondTouchPos);
							float curFigerDist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
							// Change in finger distance as a fraction of screen width, times frame
							// time. Example: a start of 200 px, now 300 px, width 1000, deltaTime
							// 0.02 gives 0.002, which does not pass the threshold below.
							float deltaDist = (curFigerDist-startFigerDist)/Screen.width*Time.deltaTime;
							Debug.Log("first  D - "+startFigerDist+" second D - "+curFigerDist+" Change - "+deltaDist);
							
							if(Mathf.Abs(deltaDist)>0.002f){
								Debug.Log("Distatnse - "+deltaDist);
								changeRadius= true;
								// Fingers closer together gives a negative delta, which raises the
								// radius (zoom out). Near the maximum, with easing finished
								// (canPinch), it presses the overview button unless visiting.
								if(deltaDist<0)
								{
									if(orbitRadius2<=maxOrbitRadius){
										orbitRadius2 = Mathf.Clamp(oldOrbRad-deltaDist*sensivityZoom , minOrbitRadius ,maxOrbitRadius);
									}else{
										orbitRadius2 = maxOrbitRadius;
									}
									if(Mathf.Abs(orbitRadius - maxOrbitRadius)<0.75f & canPinch && !UniverseSystemInfo.visit)
									{
										canPinch = false;
										orbitRadius2 = maxOrbitRadius;
										Debug.Log("Need overview");
										QuickMenuHandlerScript qs = FindObjectOfType<QuickMenuHandlerScript>();
										if(qs!=null){
											qs.View_Button_EventDispatcher(new CEvent(MouseEvent.CLICK));
										}
									}
								}else{
									if(orbitRadius2>=minOrbitRadius){
										orbitRadius2 = Mathf.Clamp(oldOrbRad-deltaDist*sensivityZoom , minOrbitRadius ,maxOrbitRadius);
									}else{
										orbitRadius2 = minOrbitRadius;
									}
								}
								if(orbitRadius2 < minOrbitRadius)
								{
									orbitRadius2 = minOrbitRadius;
								}
								
								Debug.Log("Orb rad - "+orbitRadius2);
							}
						}
						
					}
					
					if(Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled)
					{
						secondTouchPos = Vector2.zero;
					}
				}
				
			}
			
			// Each frame orbitRadius moves about deltaTime*3.3 of the gap toward orbitRadius2. It
			// stops within 0.4 of it, so it can rest up to 0.4 away; canPinch is true only at
			// rest.
			if(Mathf.Abs(orbitRadius - orbitRadius2) > 0.4 && !flying)
			{
				changeRadius = true;
				canPinch = false;
				orbitRadius = Mathf.Lerp(orbitRadius, orbitRadius2, Time.deltaTime*3.3f);
			}else{
				canPinch = true;
			}
		}
		
		if(!CameraFly.view && TutorialBuildingManager.tutorEnded && isCanPress){

			if(Input.GetAxis("Mouse ScrollWheel") < 0 && orbitRadius2>minOrbitRadius) 
			{
				orbitRadius2 += Input.GetAxis("Mouse ScrollWheel");
			}
			if(Input.GetAxis("Mouse ScrollWheel") > 0 && orbitRadius2<maxOrbitRadius) //zoom out
			{
				orbitRadius2 += Input.GetAxis("Mouse ScrollWheel");
			}
			// Scrolling out with the target radius within 1.35 of the maximum and easing nearly
			// done (gap under 0.95) opens the overview, unless visiting.
			if(Input.GetAxis("Mouse ScrollWheel") > 0 && Mathf.Abs(orbitRadius2 - maxOrbitRadius) < 1.35 && Mathf.Abs(orbitRadius - orbitRadius2) < 0.95 && !UniverseSystemInfo.visit){
				QuickMenuHandlerScript qs = FindObjectOfType<QuickMenuHandlerScript>();
				if(qs!=null){
					qs.View_Button_EventDispatcher(new CEvent(MouseEvent.CLICK));
				}
			}
		}
		// Each easing frame adds half the remaining gap. Example: a gap of 2 adds 1, and the field
		// of view is then 60 + the clamped offset while it decays.
		if(Mathf.Abs(orbitRadius - orbitRadius2) > 0.4 && !flying && !view)
		{
			deltaFieldView+=(orbitRadius2-orbitRadius)/2;
		}
		if(Mathf.Abs(deltaFieldView) > 0.001f){
			deltaFieldView = Mathf.Lerp(deltaFieldView, 0, Time.deltaTime);
			GetComponent<Camera>().fieldOfView = 60 + Mathf.Clamp(deltaFieldView, -maxAbsDeltaFOV, maxAbsDeltaFOV);
		}
		if(!CameraFly.view){
			if(!flying && !isMenuOpen) 
			{
				// Snaps the pivot back onto the orbit target if something moved it.
				if(realTarget.transform.position!=target.position)
				{
					realTarget.transform.position = target.position;
					Debug.Log("strange code string!!!!!");
				}
				
				if(TutorialBuildingManager.tutorEnded && UnifiedInput.pressed())
				{
						float latDelta, longDelta;

						// Horizontal drag feeds velocity.y (longitude) and vertical drag feeds
						// velocity.x (latitude), using the two sensitivities from Start.
						Vector2 offset = UnifiedInput.position();
						latDelta = -offset.x * longitudeSensivity;
						longDelta = offset.y * latitudeSensivity;
					velocity += new Vector2(longDelta, latDelta); 
				}
				
				if(velocity.sqrMagnitude > boundary * boundary)
				{
					float dt = Time.deltaTime;
					
					Vector2 oldVelocity = new Vector2(velocity.x, velocity.y);
					
					// Scales velocity by (1 - dt*damping). If that flips its sign, for example
					// damping 5 at dt 0.25, it is zeroed instead of reversing.
					velocity -= dt * damping * velocity;
					
					if(Vector2.Dot(velocity, oldVelocity)<=0){
						velocity = Vector2.zero;
					}
					
					latitude += dt * velocity.x;
					longitude += dt * velocity.y;
					
					// Keeps the camera off the poles, where LookAt would flip; longitude wraps
					// into [0, 2PI).
					latitude = Mathf.Clamp(latitude, 0.0f + boundary, Mathf.PI - boundary);
					longitude = Mathf.Repeat(longitude, 2.0f * Mathf.PI);

					relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
					
				}
				// Radius easing can happen while velocity is idle, so the offset is rebuilt here
				// too.
				if(changeRadius){
					relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
					changeRadius = false;
				}
				transform.position = realTarget.transform.position + relativePosition;
				
				transform.LookAt(realTarget.transform);
			}
			
			//CHECK building for tap
			if(UniverseSystemInfo.selectionMenuState == UniverseSystemInfo.SelectionMenuState.Nothing && Input.GetMouseButton(0) && TutorialBuildingManager.canHideMenu && isCanPress && !flying)
			{
				// A tap starts only on a single touch that begins over a layer-15 collider and
				// outside the GUI rects. The start point is stored as a fraction of the screen.
				Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				if(Physics.Raycast(ray, out hitInfo, 1000, mask.value) && Input.touchCount == 1){
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						if(!CheckGUIHit(new Vector2(Input.GetTouch(0).position.x, (Screen.height-Input.GetTouch(0).position.y))))
						{
							flyBool = true;
							FlyObj = hitInfo.collider.transform.GetComponent<buildingRef>().BuildingObject;
							startRelativeMousePosition = (Vector2)Input.mousePosition;
							startRelativeMousePosition = new Vector2(startRelativeMousePosition.x/Screen.width,startRelativeMousePosition.y/Screen.height);
							selectionController.buildingMouseDown(FlyObj);
						}
					}
				}
			}
			
			// A pending tap is dropped if the pointer leaves the building layer or moves more than
			// sensRelativeSwipe of the screen (0.05 is 5%). It completes when the touch ends.
			if(flyBool)
			{
				Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit hitInfo;
				if(!Physics.Raycast(ray, out hitInfo, 1000, mask.value))
				{
					selectionController.buildingMouseUp(FlyObj);
					flyBool = false;
				}
				
				relativeMousePosition = (Vector2)Input.mousePosition;
				relativeMousePosition = new Vector2(relativeMousePosition.x/Screen.width,relativeMousePosition.y/Screen.height);
				if(Vector2.Distance(startRelativeMousePosition, relativeMousePosition)>sensRelativeSwipe)
				{
					selectionController.buildingMouseUp(FlyObj);
					flyBool = false;
				}
				
				if(Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended && flyBool)
					{
						selectionController.buildingMouseUp(FlyObj);
						AudioListButton.container.Play(AudioListButton.container.building);
						clip.PrepareAndFly(FlyObj);
						flyBool = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Cancels any scheduled OpenMenu so the menu is not opened twice. Outside the tutorial it
	/// moves the clip to the pivot and passes the building's level to its upgrade UI.
	/// </summary>
	private  void OpenMenu()
	{
		CancelInvoke("OpenMenu");
		isMenuOpen = true;
		if(!tutor){
			clip.gameObject.transform.position = new Vector3(realTarget.transform.position.x,realTarget.transform.position.y,realTarget.transform.position.z); 
			clip.ShowAll();
		}
		if(!tutor){
			if (newTarget.GetComponentInChildren<Build_Upgrade>() != null)
				newTarget.GetComponentInChildren<Build_Upgrade>().setStateFromFlyTo(newTarget.GetComponent<AbstractEconomicsObjectController>().Model.Level);
			}

	}
	
	private void CamForMenu(){
		target = newTarget;
		isMenuOpen = true;

		isCanPress = false;
	}
	
	
	/// <summary>
	/// Picks the start point again from the current camera and stops Flying. If a flight was cut
	/// short, the target switches to newTarget now. tForMenu is reset before Centering.
	/// </summary>
	public void centeringCamera(){
		isMenuOpen = true;

			Transform sp1 = newTarget.FindChild("start point1");
			Transform sp2 = newTarget.FindChild("start point2");
			if(Vector3.Angle(newTarget.position - gameObject.transform.position, newTarget.position - sp1.position) > Vector3.Angle(newTarget.position - gameObject.transform.position, newTarget.transform.position - sp2.position))
			{
				sp1 = sp2;
			}
			startCamLocalPos = sp1.position - newTarget.position;
			startCamRot = sp1.rotation;
		StopCoroutine("Flying");
		if(flying){
			target = newTarget;
		}
		tForMenu = 0;
		selectionController.blinkingOff(newTarget.gameObject);
		StartCoroutine(Centering());
	}
	
	public float camPosShiftMenu = 1;
	public float timeHideMenu = 1;
	public float speedHideMenu = 1;
	float tForMenu = 0;
	Vector2 startRelativeMousePosition;
	Vector2 relativeMousePosition;
	bool flyBool;
	GameObject FlyObj;
	bool canPinch;
	
	/// <summary>
	/// tForMenu grows by deltaTime*speedHideMenu*timeHideMenu and is used directly as the blend
	/// amount, so with both at 1 it takes one second. Rotation re-aims at newTarget every frame. At
	/// the end, the spherical state is rebuilt, and presses come back unless a full-screen menu is
	/// showing.
	/// </summary>
	private IEnumerator Centering()
	{
		Vector3 local = gameObject.transform.localPosition;
		Quaternion rot = gameObject.transform.rotation;
		Vector3 realTarPos = realTarget.transform.position;
		while(tForMenu<=timeHideMenu)
		{
			
			tForMenu+=Time.deltaTime*speedHideMenu*timeHideMenu;
			if(flying)
			{
				realTarget.transform.position = Vector3.Lerp(realTarPos ,newTarget.position, tForMenu);
			}
			gameObject.transform.localPosition = Vector3.Lerp(local,startCamLocalPos, tForMenu);
			gameObject.transform.rotation = Quaternion.Lerp(rot,Quaternion.LookRotation(newTarget.position-gameObject.transform.position), tForMenu);
           
          		yield return new WaitForEndOfFrame();
		}

		SetPosToSpher(startCamLocalPos);
		
		isMenuOpen = false;
		if(!MainShopMenu.isFullScreenMenu){
			isCanPress = true;
		}
		flying = false;
	}
	/// <summary>
	/// screenPos uses GUI coordinates with y measured down, which is why the caller flips y.
	/// Returns true if it falls in any of the seven UI rects.
	/// </summary>
	public static bool CheckGUIHit(Vector2 screenPos){
		bool res = false;
		if(UISizeFixer.shopButtonRect.Contains(screenPos)){
			res = true;
		}
		if(UISizeFixer.mapBtnRect.Contains(screenPos)){
			res = true;
		}
		if(UISizeFixer.missionBtnRect.Contains(screenPos)){
			res = true;
		}
		if(UISizeFixer.overviewBtnRect.Contains(screenPos)){
			res = true;
		}
		if(UISizeFixer.resPanelRect.Contains(screenPos)){
			res = true;
		}
		if(UISizeFixer.settingsBtnRect.Contains(screenPos)){
			res = true;
		}
		if(UISizeFixer.leaderboardBtnRect.Contains(screenPos)){
			res = true;
		}
		return res;
	}
	/// <summary>
	/// Allows presses and orbiting again, then lets the quick menu check its start state.
	/// </summary>
	private void CanPressOrTap(int can){
		isCanPress = true;
		flying = false;
		QuickMenuHandlerScript.quickMenu.CheckStartMenu();
	}
	/// <summary>
	/// Sets flying to freeze orbiting and moves both pivot and orbit target back to the main ship.
	/// </summary>
	private void StartAnimVisitCam(){
		flying = true;
		QuickMenuHandlerScript.quickMenu.change = false;
		view = false;
		
		realTarget.transform.position = InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject.transform.position;
		target = InteractiveObjectsContainer.GetComponentInChildren<MainShipController>().gameObject.transform;
		
		newTarget = target;
		
		AudioListCamera.container.Play(AudioListCamera.container.visitPlayer);
	}
	/// <summary>
	/// Rebuilds the spherical state from wherever the camera ended up, so orbiting continues from
	/// there.
	/// </summary>
	private void EndAnimVisitCam(){
		flying = false;
		isCanPress = true;
		if(!UniverseSystemInfo.visit){
			QuickMenuHandlerScript.quickMenu.ShowOverviewBtn();
		}
		SetPosToSpher(gameObject.transform.localPosition);
	}
}
