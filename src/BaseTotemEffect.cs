/*
 * Shows a timed defensive aura on a totem. ActivateTotem clears any current effect and schedules
 * DeactivateTotem after effectTime seconds. It then spawns a kinetic or EMP shield prefab under
 * the model and tints the material's glow. When the timer fires, the user's active defence boost
 * is reset to 0 and the aura is cleared. Awake must run first because it caches the material and
 * model that both paths use.
 */
using UnityEngine;

public class BaseTotemEffect : MonoBehaviour
{
    private GameObject totemEffect;
    public GameObject empShieldPref;
    public GameObject kineticShieldPref;

	public Color empTotemColor;
	public Color kineticTotemColor;

	private Material totemMat;
	private Transform model;

    void Awake()
    {
		totemMat = GetComponentInChildren<Build_Upgrade>().normalMaterial;
		model = GetComponentInChildren<Build_Upgrade>().notGol.transform;
	}

    // Update is called once per frame
    void Update()
    {
        
    }

    public float ActivateTotem(int currentAuraType, int effectTime)
    {

        // The time is taken before any work and returned unchanged as the activation time.
        float timeVal = Time.time;

        CleanTotem();
        // Cancelling first means a repeat activation restarts the countdown, so an earlier timer
        // cannot end the new aura early.
        CancelInvoke("DeactivateTotem");
        Invoke("DeactivateTotem", effectTime);
        switch (currentAuraType)
        {
            // Type 0 only clears the totem, but the deactivation is still scheduled.
            case 0:
                break;
            case 1:
                totemEffect = Instantiate(kineticShieldPref, transform.position, transform.rotation) as GameObject;
				totemEffect.transform.parent = model;
				totemMat.SetColor("_IllumColor", kineticTotemColor);
                break;
            case 2:
                totemEffect = Instantiate(empShieldPref, transform.position, transform.rotation) as GameObject;
				totemEffect.transform.parent = model;
				totemMat.SetColor("_IllumColor", empTotemColor);
                break;
        }

        return timeVal;

    }

    void DeactivateTotem()
    {
        AdaptersManager.Instance().InitialInfo.userBoosts.activeDefBoost = 0;
        CleanTotem();
    }

    void CleanTotem()
    {
        if (totemEffect != null)
        {
            Destroy(totemEffect);
        }
		// Black glow is the off state, and it is set even when no effect object existed.
		totemMat.SetColor("_IllumColor", Color.black);
	}
}
