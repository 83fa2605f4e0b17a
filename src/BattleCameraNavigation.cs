/*
 * Moves a battle camera inside a box defined in the local space of origin. One-finger drags pan it
 * on x and y, and two-finger pinches change its z. Every change rebuilds the world position with
 * origin.TransformPoint(movePosition). Update runs the touch path only while activeControlls is
 * set, and ActivateControlls(true) resets the offset. isZooming is shared between pinch and pan,
 * so panning is ignored during a zoom, and any pan or zoom hides the scout info menus in scout
 * battle types.
 */
using UnityEngine;

public class BattleCameraNavigation : MonoBehaviour
{
	public float maxZoom = 17f;

	public float zoomSpeed = 1f;

	public float moveSpeed = 1f;

	public bool activeControlls;

	public Transform origin;

	public Camera camera;

	public Vector2 extremumX;

	public Vector2 extremumY;

	/// <summary>
	/// Gain applied to each frame's pinch change, before zoomSpeed.
	/// </summary>
	private float multi = 6f;

	private BattleMenu menu;

	public bool isZooming;

	private Transform trans;

	/// <summary>
	/// Camera offset in origin's local space: x and y are pan, and z is zoom depth, clamped to
	/// 0..maxZoom.
	/// </summary>
	public Vector3 movePosition;

	private Vector2 oldMousePos;

	private Vector2 newMousePos;

	private Vector2 deltaScreenTouch;

	private Touch firstTouch;

	private Touch secondTouch;

	private float oldZoomDelta;

	private float newZoomDelta;

	private float dist;

	private Vector2 delta1;

	private Vector2 delta2;

	private Vector2 firstTouchPos;

	private Vector2 secondTouchPos;

	/// <summary>
	/// oldYPos is the smoothed z that is actually applied, and newYPos is the z target; both hold
	/// movePosition.z values.
	/// </summary>
	private float oldYPos;

	private float newYPos;

	/// <summary>
	/// Screen position of the last processed drag point; Vector2.zero means no drag is in progress.
	/// </summary>
	private Vector2 startDragPos;

	private void Awake()
	{
		this.trans = base.transform;
		this.menu = base.GetComponentInChildren<BattleMenu>();
	}

	private void Start()
	{
		this.oldYPos = this.newYPos;
	}

	private void Update()
	{
		if (this.activeControlls)
		{
			this.TouchControlls();
		}
	}

	private void MouseControlls()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.oldMousePos.x = Input.mousePosition.x / (float)Screen.width;
			this.oldMousePos.y = Input.mousePosition.y / (float)Screen.height;
		}
		if (Input.GetMouseButton(0))
		{
			this.newMousePos.x = Input.mousePosition.x / (float)Screen.width;
			this.newMousePos.y = Input.mousePosition.y / (float)Screen.height;
			this.Move((this.oldMousePos - this.newMousePos) * this.moveSpeed);
			this.oldMousePos = this.newMousePos;
		}
		if (Input.GetAxis("Mouse ScrollWheel") != 0f)
		{
			this.Zoom(Input.GetAxis("Mouse ScrollWheel") * this.zoomSpeed);
		}
		else
		{
			this.isZooming = false;
		}
	}

	private void TouchControlls()
	{
		if (Input.touchCount == 1)
		{
			// A drag only starts from a touch whose Began phase set startDragPos. Lifting one
			// finger of a pinch leaves startDragPos at zero, so the camera does not jump to the
			// remaining finger.
			if (Input.GetTouch(0).phase == TouchPhase.Moved && this.startDragPos != Vector2.zero)
			{
				Vector2 a = Vector2.zero;
				// The drag delta is only measured on iPhone and Android. Elsewhere a stays zero,
				// so Move changes no offset but still reapplies the position and hides the scout
				// menus.
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
				{
					Vector2 position = Input.GetTouch(0).position;
					// Dividing by screen height keeps pan speed independent of resolution: a 108
					// px swipe on a 1080 px tall screen gives a delta of 0.1 before moveSpeed.
					a = (position - this.startDragPos) / (float)Screen.height;
					this.startDragPos = Input.GetTouch(0).position;
				}
				// Negated so the scene follows the finger.
				this.Move(-a * this.moveSpeed);
			}
		}
		else
		{
			this.startDragPos = Vector3.zero;
		}
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				this.startDragPos = Input.GetTouch(0).position;
				this.firstTouchPos = Input.GetTouch(0).position;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				this.firstTouchPos = Vector2.zero;
			}
		}
		if (Input.touchCount == 2)
		{
			float num = 0f;
			if (Input.GetTouch(1).phase == TouchPhase.Began)
			{
				this.secondTouchPos = Input.GetTouch(1).position;
				// Syncs the smoothed value with the applied z when a pinch starts.
				this.oldYPos = this.movePosition.z;
			}
			if (this.firstTouchPos != Vector2.zero && this.secondTouchPos != Vector2.zero && (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved))
			{
				// Finger distance at the pinch start, which stays fixed for the whole gesture, so
				// num measures the total spread since then, scaled by frame time.
				float num2 = Vector2.Distance(this.firstTouchPos, this.secondTouchPos);
				float num3 = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
				// Example: fingers that started 200 px apart and are now 500 px apart, on a 1000
				// px wide screen at deltaTime 0.05, give num = 300 / 1000 × 0.05 = 0.015.
				num = (num3 - num2) / (float)Screen.width * Time.deltaTime;
				if (Mathf.Abs(num) > 0.0007f)
				{
					this.isZooming = true;
					this.CloseAllScoutMenu();
					// Continuing the example with multi 6 and zoomSpeed 1, the target becomes
					// oldYPos + 0.09, clamped to 0..maxZoom.
					this.newYPos = Mathf.Clamp(this.oldYPos + num * this.multi * this.zoomSpeed, 0f, this.maxZoom);
				}
				else
				{
					this.isZooming = false;
				}
			}
			if (Input.GetTouch(1).phase == TouchPhase.Canceled || Input.GetTouch(1).phase == TouchPhase.Ended)
			{
				this.secondTouchPos = Vector2.zero;
			}
			Debug.Log(string.Concat(new object[]
			{
				"newYPos - ",
				this.newYPos,
				"; oldYPos - ",
				this.oldYPos,
				"; changeSize - ",
				num,
				"; movePosition.z-",
				this.movePosition.z
			}));
		}
		else
		{
			this.isZooming = false;
		}
		// Smoothing only runs while the target is more than 0.2 away, so a gap of 0.2 or less is
		// left as is. Each frame closes 5.3 × deltaTime of the remaining gap.
		if ((double)Mathf.Abs(this.oldYPos - this.newYPos) > 0.2)
		{
			this.oldYPos = Mathf.Lerp(this.oldYPos, this.newYPos, Time.deltaTime * 5.3f);
			this.movePosition.z = this.oldYPos;
			this.trans.position = this.origin.TransformPoint(this.movePosition);
		}
	}

	private void Move(Vector2 delta)
	{
		// Panning is suppressed during a zoom; extremumX and extremumY hold the minimum in x and
		// the maximum in y.
		if (!this.isZooming)
		{
			this.movePosition.x = Mathf.Clamp(this.movePosition.x + delta.x, this.extremumX.x, this.extremumX.y);
			this.movePosition.y = Mathf.Clamp(this.movePosition.y + delta.y, this.extremumY.x, this.extremumY.y);
			this.trans.position = this.origin.TransformPoint(this.movePosition);
			this.CloseAllScoutMenu();
		}
	}

	private void Zoom(float distance)
	{
		// Scroll steps below 0.05 still change z but do not count as zooming, so they do not block
		// panning.
		if (Mathf.Abs(distance) > 0.05f)
		{
			this.isZooming = true;
			this.CloseAllScoutMenu();
		}
		else
		{
			this.isZooming = false;
		}
		this.movePosition.z = Mathf.Clamp(this.movePosition.z + distance, 0f, this.maxZoom);
		this.trans.position = this.origin.TransformPoint(this.movePosition);
		this.dist = distance;
	}

	/// <summary>
	/// Enabling resets the offset and the smoothing values, so the next pan or zoom starts from
	/// origin. Disabling only stops input.
	/// </summary>
	public void ActivateControlls(bool flag)
	{
		this.activeControlls = flag;
		if (flag)
		{
			this.movePosition = Vector3.zero;
			this.oldYPos = 0f;
			this.newYPos = 0f;
			this.isZooming = false;
		}
	}

	private void CloseAllScoutMenu()
	{
		// Only the three scout battle types touch these menus; other battle types skip the call.
		if (BattleController.battleType == BattleController.BattleType.Scout || BattleController.battleType == BattleController.BattleType.WormHoleScout || BattleController.battleType == BattleController.BattleType.RevengeScout)
		{
			this.menu.ScoutInfoMenus.HideTotemInfoClip();
			this.menu.ScoutInfoMenus.HideCannonInfoClip();
			this.menu.ScoutInfoMenus.HideHangarInfoClip();
			this.menu.ScoutInfoMenus.HideShipMenu();
		}
	}

	private void GenerateFleet()
	{
		base.GetComponentInChildren<BattleResultAnimation>().GenerateFleet();
	}

	private void ClearFleet()
	{
		base.GetComponentInChildren<BattleResultAnimation>().Clear();
	}
}
