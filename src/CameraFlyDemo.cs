/*
 * Orbits the camera around a target point on a sphere, driven by drag velocity with damping, an
 * idle auto-spin, pinch and scroll-wheel zoom, and eased flights between targets. Start creates an
 * empty "Container" at the Mothership child and parents the camera to it. Update then either keeps
 * that container on the current target and places the camera at an offset from it, or, while a
 * FlyTo flight runs, moves the container along an eased path from oldTarget to newTarget. A tap on
 * a masked collider, released without drifting, starts a flight to that collider's building.
 * Arriving at goloObj switches to a mode that eases toward a "goloLook" child until ContinueFly,
 * then returns and flies back to the Mothership.
 */
using UnityEngine;
using System.Xml.Serialization;
using Assets.Scripts.PublicEnum;

public class CameraFlyDemo : MonoBehaviour
{
	public float sensivity = 1.0f;
	public float orbitRadius = 1.0f;
	public float damping = 5.0f;
	/// <summary>
	/// Serves twice: as the speed below which the orbit stops updating, and as the margin that
	/// keeps latitude off 0 and PI, where the offset would point straight along the vertical axis.
	/// </summary>
	float boundary = 0.005f;

	public float maxOrbitRadius = 6.0f;
	public float minOrbitRadius = 3.5f;

	public float defaultSpeed = 10.0f;

	public AnimationCurve movementCurve;

	public GameObject InteractiveObjectsContainer;
	public Transform target;
	public GameObject realTarget;
	public bool flying = false;
	public Transform oldTarget;
	public Transform newTarget;
	public Transform far;
	float startTime = 0.0f;

	/// <summary>
	/// Target radius set by pinch and scroll; orbitRadius eases toward it each frame instead of
	/// jumping.
	/// </summary>
	public float orbitRadius2;
	/// <summary>
	/// Radius at the moment the second finger went down; each pinch frame offsets from this value
	/// rather than from the current radius.
	/// </summary>
	public float oldOrbRad;
	public float sensivityZoom;
	public bool changeRadius;

	float latitudeSensivity;
	float longitudeSensivity;
	float latitude;
	float longitude;
	Vector3 relativePosition;
	Vector2 velocity;

	bool showInfo = true;

	public float dt;

	GameObject guiObject;

	public float flyTime = 1.0f;

	public Vector2 firstTouchPos;
	public Vector2 secondTouchPos;
	public bool tutor = false;
	public MainMovieClipBehaviour clip;

	/// <summary>
	/// While true, zoom input, orbiting and flights are all suspended; Start resets it to false.
	/// </summary>
	public static bool view = false;

	/// <summary>
	/// Grows by half of the remaining radius gap on each easing frame and decays back toward zero
	/// in Update.
	/// </summary>
	public float deltaFieldView;

	public bool goloAbout = false;
	public GameObject goloObj;
	
	Vector3 goloLookPos;
	Vector3 oldLookPos;

	LayerMask mask;
	bool flyBool;
	GameObject FlyObj;

	public float sensRelativeSwipe = 1.0f;
	Vector2 startRelativeMousePosition;
	Vector2 relativeMousePosition;

	public bool needSwipeForTutor = false;
	public bool needPinchForTutor = false;
	public bool needTapForTutor = false;
	public GameObject tutorControl;

	public bool isCanPress = true;
	public bool isCanFly = true;

	/// <summary>
	/// Latitude is the angle from +Y (y = r·cos lat) and longitude turns about Y starting from +X;
	/// for example r = 2, lat = PI/2, lon = 0 gives (2, 0, 0).
	/// </summary>
	Vector3 SphericalToCartesian(float longitude, float latitude, float radius)
	{
		float x;
		float y;
		float z;

		x = radius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
		y = radius * Mathf.Cos(latitude);
		z = radius * Mathf.Sin(latitude) * Mathf.Sin(longitude);

		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Same formula as SphericalToCartesian, applied to the stored angles and the current
	/// orbitRadius, so it returns the camera's present offset from realTarget.
	/// </summary>
	public Vector3 AdditionalVector()
	{
		float x;
		float y;
		float z;

		x = orbitRadius * Mathf.Sin(latitude) * Mathf.Cos(longitude);
		y = orbitRadius * Mathf.Cos(latitude);
		z = orbitRadius * Mathf.Sin(latitude) * Mathf.Sin(longitude);

		return new Vector3(x, y, z);
	}

	public void FlyTo(GameObject _target)
	{
		// A request is dropped while a flight runs or when the object is already newTarget, so
		// tapping the current target again does nothing.
		if (!flying && _target.transform != newTarget)
		{
			oldTarget = target;
			newTarget = _target.transform;
			startTime = Time.time;
			flying = true;
		}
	}


	public void Start()
	{
		
	if (Application.platform == RuntimePlatform.IPhonePlayer) 
    {
		sensivity = sensivity * 0.1f;

		defaultSpeed = defaultSpeed * 10;
    }

        view = false;

		orbitRadius2 = orbitRadius;

		// Helper point whose position leads the camera's look direction during the first half of a
		// flight.
		far = new GameObject("Container2").transform;
		GameObject Container = new GameObject("Container");
		Container.transform.position = InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform.position;
		target = InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject.transform;

		realTarget = Container;
		realTarget.transform.position = target.position;

		transform.parent = Container.transform;

		newTarget = target;
		oldTarget = target;

		// Height over width of the current resolution; with 1080/1920 = 0.5625 and sensivity 1,
		// latitude sensitivity becomes about 1.78, so vertical drags turn faster than horizontal
		// ones.
		float realAspect = (float)Screen.currentResolution.height / (float)Screen.currentResolution.width;

		longitudeSensivity = sensivity;
		latitudeSensivity = longitudeSensivity / realAspect;

		// The curve spans 0 to flyTime, so Evaluate takes elapsed seconds directly and reaches 1
		// at flyTime.
		movementCurve = AnimationCurve.EaseInOut(0, 0, flyTime, 1);
		longitude = -Mathf.PI/4.0f;
		// 1.25·PI/3 is about 1.31 rad, that is 75° from straight up, which puts the camera
		// slightly above the target's horizon.
		latitude = 1.25f*Mathf.PI/3.0f;
		relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
		velocity = Vector2.zero;
		// Layer mask for both raycasts in Update, limiting tap-to-fly picking to objects on the
		// masked layer.
		mask = 32768;
	}

	/// <summary>
	/// Clearing showInfo makes the goloAbout branch ease the camera back to oldLookPos and then fly
	/// to the Mothership.
	/// </summary>
	public void ContinueFly()
	{
		showInfo = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (!goloAbout) 
		{
			if(!view && isCanPress)
			{
				if (Input.touchCount > 0)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						firstTouchPos = Input.GetTouch(0).position;
					}

					if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
					{
						// Vector2.zero marks "no touch"; the pinch check below uses that mark, so
						// a touch landing exactly at (0,0) is treated as absent.
						firstTouchPos = Vector2.zero;
					}
				}
				if (Input.touchCount == 2)
				{
					
					if (Input.GetTouch(1).phase == TouchPhase.Began)
					{
						secondTouchPos = Input.GetTouch(1).position;
						oldOrbRad = orbitRadius;
					}

					if (firstTouchPos != Vector2.zero && secondTouchPos != Vector2.zero)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
						{
							Debug.Log("Moving first - " + firstTouchPos + " second - " + secondTouchPos);

							float distance = Vector2.Distance(firstTouchPos, secondTouchPos);

							float distance2 = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);

							// Spread change since the pinch began, as a fraction of screen width,
							// scaled by frame time; start spread 200, current 400, width 1000 and
							// deltaTime 0.02 give 0.004, and with sensivityZoom 100 the target
							// becomes oldOrbRad − 0.4, so spreading the fingers moves the camera
							// closer.
							float change = ((distance2 - distance) / Screen.width) * Time.deltaTime;

							Debug.Log("first  D - " + distance + " second D - " + distance2 + " Change - " + change);

							if (Mathf.Abs(change) > 0.0001f)
							{
								Debug.Log("Distatnse - " + change);

								changeRadius = true;

								if (change < 0.0f)
								{
									if (orbitRadius2 <= maxOrbitRadius)
									{
										orbitRadius2 = oldOrbRad - change * sensivityZoom;
									}
									else
									{
										orbitRadius2 = maxOrbitRadius;
									}

								}
								else
								{
									if (orbitRadius2 >= minOrbitRadius)
									{
										orbitRadius2 = oldOrbRad - change * sensivityZoom;
									}
									else
									{
										orbitRadius2 = minOrbitRadius;
									}
								}

								// The branch guards above only test the previous value, so these
								// two checks are what finally hold orbitRadius2 inside
								// [minOrbitRadius, maxOrbitRadius].
								if (orbitRadius2 > maxOrbitRadius)
								{
									orbitRadius2 = maxOrbitRadius;
								}

								if (orbitRadius2 < minOrbitRadius)
								{
									orbitRadius2 = minOrbitRadius;
								}

								Debug.Log("Orb rad - " + orbitRadius2);
							}
						}
					}

					if (Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled)
					{
						secondTouchPos = Vector2.zero;
					}
				}

				// Runs outside the touch block, so scroll-wheel changes are eased the same way as
				// pinches; changeRadius forces relativePosition to be rebuilt later in the frame.
				if (Mathf.Abs(orbitRadius - orbitRadius2) > 0.001)
				{
					changeRadius = true;

					CheckForTutorPinch();

					deltaFieldView += (orbitRadius2 - orbitRadius) / 2.0f;
					orbitRadius = Mathf.Lerp(orbitRadius, orbitRadius2, Time.deltaTime);
				}
			}

			if (Mathf.Abs(deltaFieldView) > 0.001)
			{
				deltaFieldView = Mathf.Lerp(deltaFieldView, 0.0f, Time.deltaTime);
			}

			if(!view && isCanPress)
			{
				// The wheel delta is added as-is: scrolling down shrinks the target while above
				// the minimum and scrolling up grows it while below the maximum.
				if (Input.GetAxis("Mouse ScrollWheel") < 0.0f && orbitRadius2 > minOrbitRadius)
				{			
					orbitRadius2 +=  Input.GetAxis("Mouse ScrollWheel");
				}
				if (Input.GetAxis("Mouse ScrollWheel") > 0.0f && orbitRadius2 < maxOrbitRadius)
				{	
					orbitRadius2 +=  Input.GetAxis("Mouse ScrollWheel");
				}
			}

			if (!view)
			{
				if (flying)
				{
					dt = Time.time - startTime;

					if (dt <= flyTime)
					{
						float Val = movementCurve.Evaluate(dt);

						// During the first half, far reaches newTarget at double speed, because
						// Evaluate(dt·2) hits 1 at flyTime/2; with flyTime 1 and dt 0.25 it sits
						// at Evaluate(0.5) = 0.5 of the way, and the camera turns to face
						// newTarget before arriving.
						if (dt <= flyTime * 0.5f)
						{
							float Val2 = movementCurve.Evaluate(dt * 2.0f);
							far.position = oldTarget.position * (1.0f - Val2) + newTarget.position * Val2;
							Camera.main.transform.LookAt(far.transform);
						}
						else
						{
							Camera.main.transform.LookAt(newTarget.transform);
						}

						// Moving the container carries the camera with it as a child, so the
						// camera's own position is left alone during the flight.
						realTarget.transform.position = oldTarget.position * (1.0f - Val) + newTarget.position * Val;
					}
					else
					{
						flying = false;
						// The container is not snapped here; the next non-flying frame moves
						// realTarget onto the new target.
						target = newTarget;

						if (target.gameObject == goloObj)
						{
							goloAbout = true;
							oldLookPos = transform.position;
							goloLookPos = transform.FindChild("goloLook").transform.position;
						}

						CheckForTutorTap();
					}
				}

				else
				{
					if (realTarget.transform.position != target.position)
					{
						realTarget.transform.position = target.position;
					}

					// velocity.x is the latitude rate and velocity.y the longitude rate;
					// horizontal input is negated so that longitude moves opposite to it.
					if (UnifiedInput.pressed() == true && isCanPress)
					{
						Vector2 rawInput = UnifiedInput.position();
						float lon =  -rawInput.x * longitudeSensivity;
						float lat =  rawInput.y * latitudeSensivity;
						velocity += new Vector2(lat, lon);

						if (UnifiedInput.position().magnitude > 0.15f)
						{
							CheckForTutorSwipe();
						}
					}
					else
					{
						// With no press, a constant longitude push makes the camera drift slowly
						// around the target.
						float lon = defaultSpeed * Time.deltaTime * longitudeSensivity;
						velocity += new Vector2(0, lon);
					}

					if (velocity.sqrMagnitude > boundary * boundary)
					{
						float Dt = Time.deltaTime;

						Vector2 prevVelocity = velocity;

						// Each frame keeps (1 − deltaTime·damping) of the velocity, for example
						// 90% with damping 5 at 0.02 s; if a long frame would flip its direction,
						// the dot test sets it to zero instead.
						velocity -= Dt * damping * velocity;

						if (Vector2.Dot(velocity, prevVelocity) <= 0.0f)
						{
							velocity = Vector2.zero;
						}

						latitude += Dt * velocity.x;
						longitude += Dt * velocity.y;

						latitude = Mathf.Clamp(latitude, 0.0f + boundary, Mathf.PI - boundary);
						// Longitude wraps into [0, 2·PI) while latitude is clamped, so horizontal
						// orbiting is endless but vertical orbiting stops short of the poles.
						longitude = Mathf.Repeat(longitude, 2.0f * Mathf.PI);

						relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);

					}

					// Rebuilds the offset after a zoom even when velocity is below the threshold
					// and the block above was skipped.
					if (changeRadius)
					{
						relativePosition = SphericalToCartesian(longitude, latitude, orbitRadius);
						changeRadius = false;
					}

					transform.position = realTarget.transform.position + relativePosition;
					transform.LookAt(realTarget.transform);//useful when no asymmetry about two different vertical axes
				}
			}
		} 
		else 
		{
			// While showInfo holds, the camera eases toward goloLookPos, never reaching it
			// exactly; after ContinueFly it eases back three times faster.
			if(showInfo)
			{
				transform.position = Vector3.Lerp(transform.position, goloLookPos, Time.deltaTime);
			}
			else 
			{
				transform.position = Vector3.Lerp(transform.position, oldLookPos, 3*Time.deltaTime);
				float pos = Vector3.Distance(transform.position, oldLookPos);

				// Within 0.01 of the saved position, the golo mode ends and a flight back to the
				// Mothership starts; newTarget is goloObj at this point, so FlyTo accepts the
				// request.
				if(pos < 0.01f)
				{
					goloAbout = false;
					FlyTo(InteractiveObjectsContainer.transform.FindChild("Mothership").gameObject);
					showInfo = true;
				}
			}
		}

		if (Input.GetMouseButton(0) && isCanPress && isCanFly && !flying) 
		{
				Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
				RaycastHit Hit;

				if (Physics.Raycast(ray, out Hit, 1000, mask))
				{
					if (Input.GetMouseButtonDown(0))
					{
						flyBool = true;
						// The hit collider must carry a buildingRef; its BuildingObject becomes
						// the flight target when the press is released.
						FlyObj = Hit.collider.transform.GetComponent<buildingRef>().BuildingObject;
						startRelativeMousePosition = Input.mousePosition;
						// Stored as a fraction of screen size so that sensRelativeSwipe is
						// independent of resolution.
						startRelativeMousePosition = new Vector2(startRelativeMousePosition.x / Screen.width, startRelativeMousePosition.y / Screen.height);
					}
				}
		}

		// An armed tap is cancelled if the pointer leaves every masked collider or moves farther
		// than sensRelativeSwipe in screen fractions (0.05 is 50 px across a 1000 px width);
		// releasing while it is still armed starts the flight.
		if (flyBool)
		{
			Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			RaycastHit Hit;

			if (!Physics.Raycast(ray, out Hit, 1000, mask))
			{
				flyBool = false;
			}

			relativeMousePosition = Input.mousePosition;
			relativeMousePosition = new Vector2(relativeMousePosition.x / Screen.width, relativeMousePosition.y / Screen.height);

			if (Vector2.Distance(startRelativeMousePosition, relativeMousePosition) > sensRelativeSwipe)
			{
				flyBool = false;
			}

			if (Input.GetMouseButtonUp(0) && flyBool)
			{
				FlyTo(FlyObj);
				flyBool = false;
			}
		}
	}

	/// <summary>
	/// Each tutor check clears its flag first, so its hint is hidden only on the first qualifying
	/// gesture.
	/// </summary>
	void CheckForTutorSwipe()
	{
		if (needSwipeForTutor)
		{
			needSwipeForTutor = false;
			if (tutorControl != null)
			{
				tutorControl.GetComponent<TutorPictureController>().HideSwipe();
			}
		}
	}

	void CheckForTutorPinch()
	{
		if (needPinchForTutor)
		{
			needPinchForTutor = false;
			if (tutorControl != null)
			{
				tutorControl.GetComponent<TutorPictureController>().HidePinch();
			}
		}
	}

	void CheckForTutorTap()
	{
		if (needTapForTutor)
		{
			needTapForTutor = false;
			if (tutorControl != null)
			{
				tutorControl.GetComponent<TutorPictureController>().HideTap();
			}
		}
	}

	/// <summary>
	/// Zero disables pressing; any other value enables it.
	/// </summary>
	void CanPressOrTap(int can)
	{
		if (can == 0) 
		{
			isCanPress = false;
		} 
		else 
		{
			isCanPress = true;
		}
	}
}
