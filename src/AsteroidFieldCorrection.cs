/*
 * Sets the object's local position at Start to one of two fixed points chosen by inspector flags.
 * If both flags are set, the second position wins because it is applied last.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class AsteroidFieldCorrection : MonoBehaviour {
    /// <summary>
    /// FormerlySerializedAs keeps values that were saved under the older field names.
    /// </summary>
    [FormerlySerializedAs("var1")]
    public bool useFirstPosition;
    [FormerlySerializedAs("var2")]
    public bool useSecondPosition;

	void Start () {
        if (useFirstPosition)
        {
            gameObject.transform.localPosition = new Vector3(-0.03183964f, -1.070147f, -0.003349152f);
        }
        if (useSecondPosition)
        {
            gameObject.transform.localPosition = new Vector3(-1.044377f, -0.7358688f, 0f);
        }
	}
	
}
