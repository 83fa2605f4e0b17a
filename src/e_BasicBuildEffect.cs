/*
 * Drives a build animation. Pressing B starts progress, which rises each frame while the work
 * animation plays and drives the shader cutoff and the local z position. At 100 it cross-fades to
 * the exit animation, switches to a self-illuminated shader and raises _Intensity to just over 1.
 */
using UnityEngine;

public class e_BasicBuildEffect : MonoBehaviour 
{
	public float progress;
	public GameObject bldEffect;
	public bool shine_like_sun;
	public float _Intensity;
	public bool storage;
	public float A1;
	
	public float A2;
	public float C1;
	public float C2;
	// Use this for initialization
	void Start () 
	{
		_Intensity = 0f;
		shine_like_sun = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Input.GetKeyDown(KeyCode.B))
		{
			progress = 0.0001f;
			GetComponent<Animation>().Play("BeginRotateWorkersInBuild");
			GetComponent<Animation>().CrossFadeQueued("RotateWorkersInBuildProcess", 0.5f);
			
		}
		
		if (GetComponent<Animation>().IsPlaying("RotateWorkersInBuildProcess") && progress <= 100f && progress > 0f)
		{
        	// Progress grows by a fixed amount per frame, not per second, so going from 0.0001 to
        	// 100 takes about 2000 frames.
        	progress +=  0.05f;
        	bldEffect.GetComponent<Renderer>().transform.GetComponent<Renderer>().material.SetFloat ("_Cutoff", SynhroForShader(progress));
        	transform.localPosition = new Vector3(transform.localPosition.x, 
													transform.localPosition.y,
													SynhroForLocalPosition(progress));														
			
		}
		else if(progress >=100f)
		{
			GetComponent<Animation>().CrossFade("OutFromBuildProcess", 0.7f);
				if(storage)
				{
				bldEffect.GetComponent<Animation>().PlayQueued("FinalAnimationStorageConnect");			
				}
			// Resetting progress to 0 stops the first branch, because that branch requires
			// progress above 0.
			progress = 0;
			
			bldEffect.GetComponent<Renderer>().transform.GetComponent<Renderer>().material.shader = Shader.Find("Universe/BumpedSelf-illuminatedSpecular");
			shine_like_sun = true;
		}
		
		if(shine_like_sun)
		{
			if (_Intensity <= 1f)
			{
				_Intensity += 0.005f;
				bldEffect.GetComponent<Renderer>().transform.GetComponent<Renderer>().material.SetFloat ("_Intensity", _Intensity);
			}
			else
			{
				shine_like_sun = false;
			}
			
		}

	}
	
	/// <summary>
	/// Both mappings are linear. With C1 = 0 and A1 = 100, progress 50 gives a cutoff of 0.5. A1
	/// must not be zero.
	/// </summary>
	public float SynhroForShader(float progress)
	{
		return (progress + C1)/A1 ;
	}
	public float SynhroForLocalPosition(float progress)
	{
		return progress * A2 + C2;
	}
}
