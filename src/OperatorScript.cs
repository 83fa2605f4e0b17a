/*
 * Runs a timed camera sequence. Update adds each frame's Time.deltaTime to timeCode, then checks a
 * fixed series of time windows, each tied to one camera. When timeCode is inside a window whose
 * flag is still false, that camera's object is activated, the other twelve are deactivated and the
 * flag is set. Every cut therefore fires at most once per run of Start. An effect object is
 * switched on at 16.5 seconds, and from 53 seconds on the scene named "Adapter" is loaded.
 */
using UnityEngine;

public class OperatorScript : MonoBehaviour
{
	/// <summary>
	/// Seconds since Start, built from summed frame deltas. It is the only clock the windows in
	/// Update compare against.
	/// </summary>
	public float timeCode;

	/// <summary>
	/// Active only from Start until the first Update. That frame normally falls in the cam9 window,
	/// and no later block switches cam0 back on.
	/// </summary>
	public Camera cam0;

	public Camera cam1;

	public Camera cam2;

	public Camera cam3;

	public Camera cam4;

	public Camera cam5;

	public Camera cam6;

	public Camera cam7;

	public Camera cam8;

	public Camera cam9;

	public Camera cam10;

	public Camera cam11;

	public Camera cam12;

	/// <summary>
	/// One-shot flags, one for each of cameras 1 to 12. Each is set when its camera's cut fires and
	/// is cleared only in Start, so a window acts on its first qualifying frame instead of on every
	/// frame inside it.
	/// </summary>
	public bool otigralLiTiPetushok_cam1;

	public bool otigralLiTiPetushok_cam2;

	public bool otigralLiTiPetushok_cam3;

	public bool otigralLiTiPetushok_cam4;

	public bool otigralLiTiPetushok_cam5;

	public bool otigralLiTiPetushok_cam6;

	public bool otigralLiTiPetushok_cam7;

	public bool otigralLiTiPetushok_cam8;

	public bool otigralLiTiPetushok_cam9;

	public bool otigralLiTiPetushok_cam10;

	public bool otigralLiTiPetushok_cam11;

	public bool otigralLiTiPetushok_cam12;

	public GameObject eff1;

	public GameObject eff2;

	public GameObject eff3;

	/// <summary>
	/// Guards eff1 the same way the camera flags guard cuts, so eff1 is activated once.
	/// </summary>
	public bool onceResEffect;

	/// <summary>
	/// Resets the clock and every flag and leaves only cam0 active, so the sequence begins from the
	/// same state each time the component starts. Every camera field must be assigned, or these
	/// calls throw.
	/// </summary>
	private void Start()
	{
		this.onceResEffect = false;
		this.timeCode = 0f;
		this.cam0.gameObject.SetActive(true);
		this.cam1.gameObject.SetActive(false);
		this.cam2.gameObject.SetActive(false);
		this.cam3.gameObject.SetActive(false);
		this.cam4.gameObject.SetActive(false);
		this.cam5.gameObject.SetActive(false);
		this.cam6.gameObject.SetActive(false);
		this.cam7.gameObject.SetActive(false);
		this.cam8.gameObject.SetActive(false);
		this.cam9.gameObject.SetActive(false);
		this.cam10.gameObject.SetActive(false);
		this.cam11.gameObject.SetActive(false);
		this.cam12.gameObject.SetActive(false);
		this.otigralLiTiPetushok_cam1 = false;
		this.otigralLiTiPetushok_cam2 = false;
		this.otigralLiTiPetushok_cam3 = false;
		this.otigralLiTiPetushok_cam4 = false;
		this.otigralLiTiPetushok_cam5 = false;
		this.otigralLiTiPetushok_cam6 = false;
		this.otigralLiTiPetushok_cam7 = false;
		this.otigralLiTiPetushok_cam8 = false;
		this.otigralLiTiPetushok_cam9 = false;
		this.otigralLiTiPetushok_cam10 = false;
		this.otigralLiTiPetushok_cam11 = false;
		this.otigralLiTiPetushok_cam12 = false;
	}

	private void Update()
	{
		// Because time is summed per frame, a cut lands on the first frame at or after its window
		// start, not exactly on it.
		this.timeCode += Time.deltaTime;
		// This window has no lower bound, so it matches on the very first frame, while timeCode is
		// still below 4.5, and replaces cam0 with cam9 almost at once.
		if (this.timeCode < 4.5f && !this.otigralLiTiPetushok_cam9)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(true);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			// Blends in the clip named "FasdeOut" on cam9's Animation component. The cam9 object
			// must carry an Animation component for this call to succeed.
			this.cam9.GetComponent<Animation>().Blend("FasdeOut");
			this.otigralLiTiPetushok_cam9 = true;
		}
		// Windows leave small gaps, such as 4.5–4.7 and 9.0–9.1. During a gap no block runs, so
		// the previous cut's camera stays active. Example: at timeCode 9.05 the cam10 window has
		// ended and cam1's has not begun, so cam10 stays on until 9.1.
		if (this.timeCode >= 4.7f && this.timeCode < 9f && !this.otigralLiTiPetushok_cam10)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(true);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam10 = true;
		}
		// Cuts follow the timeline, not camera index: 9, 10, 1, 2, 3, 4, 5, 7, 6, 11, 12, 8. Each
		// block reads only its own flag, so reordering blocks changes nothing while windows do not
		// overlap.
		if (this.timeCode >= 9.1f && this.timeCode < 13.4f && !this.otigralLiTiPetushok_cam1)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(true);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam1 = true;
		}
		if (this.timeCode >= 13.7f && this.timeCode < 15f && !this.otigralLiTiPetushok_cam2)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(true);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam2 = true;
		}
		// This check has no upper bound, so the flag alone keeps eff1 from being re-activated on
		// every frame after 16.5 seconds. eff1 is never switched off here.
		if (this.timeCode >= 16.5f && !this.onceResEffect)
		{
			this.eff1.SetActive(true);
			this.onceResEffect = true;
		}
		// This window is only 0.3 seconds wide. If a single frame's delta carries timeCode from
		// below 18.1 to 18.4 or beyond, the check never passes, the cam3 cut does not happen, and
		// cam2 stays active until the cam4 window.
		if (this.timeCode >= 18.1f && this.timeCode < 18.4f && !this.otigralLiTiPetushok_cam3)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(true);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			// Blends in "FadeIn" on cam3's own Animation. cam4 below uses a clip of the same name
			// on its own component.
			this.cam3.GetComponent<Animation>().Blend("FadeIn");
			this.otigralLiTiPetushok_cam3 = true;
		}
		if (this.timeCode >= 22.7f && this.timeCode < 23.2f && !this.otigralLiTiPetushok_cam4)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(true);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.cam4.GetComponent<Animation>().Blend("FadeIn");
			this.otigralLiTiPetushok_cam4 = true;
		}
		// Deactivates the same twelve cameras as the other blocks, only listed in a different
		// order. All calls complete within this frame, so the order does not change which camera
		// ends up active.
		if (this.timeCode >= 27.2f && this.timeCode < 28f && !this.otigralLiTiPetushok_cam5)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(true);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam5 = true;
		}
		// cam7 is cut to before cam6. Example: at timeCode 30.0 only this block matches, so cam7
		// is shown until cam6 takes over at 31.8.
		if (this.timeCode >= 29.5f && this.timeCode < 30.4f && !this.otigralLiTiPetushok_cam7)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(true);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam7 = true;
		}
		if (this.timeCode >= 31.8f && this.timeCode < 33.4f && !this.otigralLiTiPetushok_cam6)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(true);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam6 = true;
		}
		if (this.timeCode >= 34f && this.timeCode < 35.4f && !this.otigralLiTiPetushok_cam11)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(true);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam11 = true;
		}
		if (this.timeCode >= 36.2f && this.timeCode < 39.4f && !this.otigralLiTiPetushok_cam12)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(false);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(true);
			this.otigralLiTiPetushok_cam12 = true;
		}
		// The last cut has no upper bound. Every earlier window ends before 40.5, so once this
		// flag is set cam8 stays active until the scene changes.
		if (this.timeCode >= 40.5f && !this.otigralLiTiPetushok_cam8)
		{
			this.cam0.gameObject.SetActive(false);
			this.cam1.gameObject.SetActive(false);
			this.cam2.gameObject.SetActive(false);
			this.cam3.gameObject.SetActive(false);
			this.cam4.gameObject.SetActive(false);
			this.cam5.gameObject.SetActive(false);
			this.cam6.gameObject.SetActive(false);
			this.cam7.gameObject.SetActive(false);
			this.cam8.gameObject.SetActive(true);
			this.cam9.gameObject.SetActive(false);
			this.cam10.gameObject.SetActive(false);
			this.cam11.gameObject.SetActive(false);
			this.cam12.gameObject.SetActive(false);
			this.otigralLiTiPetushok_cam8 = true;
			// Blends "FasdeOut_1" on cam8's Animation. It runs after the flag is set, which is
			// harmless because the flag is only read again on later frames.
			this.cam8.GetComponent<Animation>().Blend("FasdeOut_1");
		}
		// Nothing guards this load. On any frame the component still runs at or after 53 seconds,
		// LoadLevel is called again until the new scene replaces this one.
		if (this.timeCode >= 53f)
		{
			Application.LoadLevel("Adapter");
		}
	}
}
