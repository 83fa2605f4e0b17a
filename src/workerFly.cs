/*
 * Orbits this object around a center about an axis that drifts at random. If no center is set, it
 * uses the MainShipController under InteractiveObjects. Change runs about every 0.2 s: it builds
 * the axis from three weights, then nudges each weight by up to ±0.01.
 */
using UnityEngine;

public class workerFly : MonoBehaviour
{
    public GameObject center;
    public float speed = 0.025f;
    public float change;
	public float change2;
	public float change3;
	
	public Vector3 vector1;
	public Vector3 vector2;
	public Vector3 vector3;
	
    private Vector3 sumVector;
    // Use this for initialization
    void Start()
    {
        
        if( center == null)
		{
			center = GameObject.Find("InteractiveObjects").GetComponentInChildren<MainShipController>().gameObject;
		}
		
			// The interval differs slightly per instance, so workers do not update in step with
			// each other.
			InvokeRepeating("Change", 0, 0.2f + Random.Range(-0.01f, 0.01f));
		
    }

    // Update is called once per frame
    void Update()
    {
        // Turns at speed × 1000 degrees per second, so the default 0.025 gives 25 degrees per
        // second.
        transform.RotateAround(center.transform.position, sumVector, speed * Time.deltaTime * 1000);
    }

    public void Change()
    {
    	vector1 = Vector3.forward * change3;
    	vector2 = Vector3.up * change2;
    	vector3 = Vector3.left * change;
    	
    	// The axis is built from the weights before they are nudged. If all three weights are
    	// zero, the axis is zero.
    	sumVector = (vector1 + vector2 + vector3).normalized;
    	float rand1 = Random.Range(-0.01f, 0.01f);
    	float rand2 = Random.Range(-0.01f, 0.01f);
    	float rand3 = Random.Range(-0.01f, 0.01f);
    	
        // A weight above 1 accepts only negative nudges and one below -1 only positive ones, so
        // each weight stays near the range -1 to 1.
        if (change > 1f)
        {
            if (rand1 < 0)
            {
                change += rand1;
            }
        }
        else if (change < -1)
        {
            if (rand1 > 0)
            {
                change += rand1;
            }
        }
        else
        {
            change += rand1;
        }
        if (change2 > 1f)
        {
            if (rand2 < 0)
            {
                change2 += rand2;
            }
        }
        else if (change2 < -1)
        {
            if (rand2 > 0)
            {
                change2 += rand2;
            }
        }
        else
        {
            change2 += rand2;
        }
        if (change3 > 1f)
        {
            if (rand3 < 0)
            {
                change3 += rand3;
            }
        }
        else if (change3 < -1)
        {
            if (rand3 > 0)
            {
                change3 += rand3;
            }
        }
        else
        {
            change3 += rand3;
        }
    }
}
