/*
 * Tilts obj by dragging. While input is pressed, the value from UnifiedInput.position() is added
 * into the x and y Euler angles, scaled by speed and frame time, with vertical movement turning
 * around x and horizontal movement around y. On release, both angles ease back toward zero. Both
 * are clamped to their min/max ranges before being applied each frame.
 */
using UnityEngine;

public class battleAnim : MonoBehaviour {
	
		Vector3 point;
		Quaternion viewPoint;
    	public Quaternion startView;
		
		public Transform obj;
	
	 
		public float maxX;
		public float minX;
 
		public float maxY;
		public float minY;
	 
		Vector3 inputPos;
		Vector3 oldInputPos;
		Vector3 deltaInput;
	
	 
		public float speed = 5;
		public bool canRotate = true;
	 
		// Use this for initialization
		void Start () {
	 
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On iPhone the speed is cut to a tenth, so the default 5 becomes 0.5.
				speed *= 0.1f;
			}
	 
		}
	 
		// Update is called once per frame
		void Update () {			
	 
			if(canRotate)
			{
				if(UnifiedInput.pressed())
				{
					Vector2 deltaPos = UnifiedInput.position();
					
					inputPos.x += -deltaPos.y * speed * Time.deltaTime; 
					inputPos.y +=  deltaPos.x * speed * Time.deltaTime;
				}
				else
				{
					// Using Time.deltaTime as the lerp factor moves the angle a
					// frame-rate-dependent fraction of the way back, about a sixtieth of it per
					// frame at 60 fps.
					inputPos.x = Mathf.LerpAngle(inputPos.x , 0 , Time.deltaTime);
					inputPos.y = Mathf.LerpAngle(inputPos.y , 0 , Time.deltaTime);
				}
				
				inputPos.x = Mathf.Clamp(inputPos.x , minX , maxX);
				inputPos.y = Mathf.Clamp(inputPos.y , minY , maxY);
				
				// inputPos.z is never changed, so obj's z rotation is forced to 0 each frame.
				obj.eulerAngles = inputPos;
			}
	
		}
}
