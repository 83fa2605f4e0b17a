/*
 * Keys drive clips on this object's Animation. Z logs a marker and plays RB_loop; X and C stop one
 * of RB_out and RB_Start and blend in the other.
 */
using UnityEngine;

public class TestRB1Anim : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			Debug.Log("FFFFFFFFFFFFFFFFFFFFF");
			base.GetComponent<Animation>().Play("RB_loop");
		}
		if (Input.GetKeyDown(KeyCode.X))
		{
			base.GetComponent<Animation>().Stop("RB_out");
			base.GetComponent<Animation>().Blend("RB_Start");
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			base.GetComponent<Animation>().Stop("RB_Start");
			base.GetComponent<Animation>().Blend("RB_out");
		}
	}
}
