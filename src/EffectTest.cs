/*
 * Spawns one of two effect prefabs at this object's position when an arrow key is pressed, after
 * replaying a child animation.
 */
using UnityEngine;

public class EffectTest : MonoBehaviour
{
	public GameObject action1;
    public GameObject action2;
	void Start()
	{
	}

	void Update()
	{

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            GetComponentInChildren<Animation>().Play("RB2_recycling_RotateDiamond");
            // Each spawned copy is destroyed after its own delay: 1.6 seconds here, and 3.1
            // seconds for the Up arrow.
            Destroy(Instantiate(action1, transform.position, transform.rotation), 1.6f);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            GetComponentInChildren<Animation>().Play("RB2_recycling_RotateDiamond");
            Destroy(Instantiate(action2, transform.position, transform.rotation), 3.1f);
        }

    }
}
