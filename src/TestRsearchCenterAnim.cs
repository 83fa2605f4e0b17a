/*
 * X stops RC_out, plays RC_Satrt and queues RC_loop to follow it. C stops both of those and plays
 * RC_out. Z does nothing.
 */
using UnityEngine;

public class TestRsearchCenterAnim : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
		}
		if (Input.GetKeyDown(KeyCode.X))
		{
			base.GetComponentInChildren<Animation>().Stop("RC_out");
			base.GetComponentInChildren<Animation>().Play("RC_Satrt");
			base.GetComponentInChildren<Animation>().PlayQueued("RC_loop");
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			base.GetComponentInChildren<Animation>().Stop("RC_Satrt");
			base.GetComponentInChildren<Animation>().Stop("RC_loop");
			base.GetComponentInChildren<Animation>().Play("RC_out");
		}
	}
}
