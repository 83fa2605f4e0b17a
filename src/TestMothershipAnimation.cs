/*
 * Z, X and C switch clips on the first Animation found on this object or its children. Z plays
 * MS_loopDisabled and blends MS_loopLong in; X and C swap between MS_loop and MS_loopDisabled.
 */
using UnityEngine;

public class TestMothershipAnimation : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Z))
		{
			base.GetComponentInChildren<Animation>().Play("MS_loopDisabled");
			base.GetComponentInChildren<Animation>().Blend("MS_loopLong");
		}
		if (Input.GetKeyDown(KeyCode.X))
		{
			base.GetComponentInChildren<Animation>().Stop("MS_loopDisabled");
			base.GetComponentInChildren<Animation>().Blend("MS_loop");
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			base.GetComponentInChildren<Animation>().Stop("MS_loop");
			base.GetComponentInChildren<Animation>().Blend("MS_loopDisabled");
		}
	}
}
