/*
 * Drives the opening battle camera. Start plays the fly-in clip and caches the tint colors of two
 * background fleet renderers. Once playAnimation is set, Update starts the parent's rotation clip
 * a single time, fades the tint alpha of both fleets every frame, and restarts the camera clip
 * whenever no clip is playing.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public bool playAnimation = false;
    public GameObject bgFleet1, bgFleet2;
    private Color bgColor1, bgColor2;
    private bool once = false;
    private bool change = false;

    void Start()
    {
        GetComponent<Animation>().Play("flyToBattle");
        bgColor1 = bgFleet1.GetComponent<Renderer>().material.GetColor("_TintColor");
        bgColor2 = bgFleet2.GetComponent<Renderer>().material.GetColor("_TintColor");
    }

    void StartBattle()
    {
        GetComponentInChildren<ParticleSystem>().simulationSpace = ParticleSystemSimulationSpace.World;
        GetComponentInChildren<ParticleSystem>().startColor = new Color(1, 1, 1, 1);
        GetComponent<battleAnim>().startView = transform.rotation;
    }

    void particleInWorld()
    {
        GetComponentInChildren<ParticleSystem>().startColor = new Color(0, 0, 0, 0);
    }

    void Update()
    {
        if (playAnimation)
        {
            // once lets the parent rotation start only on the first frame that playAnimation is
            // true.
            if (!once)
            {
                transform.parent.GetComponent<Animation>().Play("rotateBattleCam");
                once = true;
            }
            // At 0.1 per second an alpha of 1 reaches 0 after 10 seconds, and it keeps dropping
            // below zero after that.
            bgColor1.a -= 0.1f * Time.deltaTime;
            bgColor2.a -= 0.1f * Time.deltaTime;
            bgFleet1.GetComponent<Renderer>().material.SetColor("_TintColor", bgColor1);
            bgFleet2.GetComponent<Renderer>().material.SetColor("_TintColor", bgColor2);
            if (!GetComponent<Animation>().isPlaying)
            {
                GetComponent<Animation>().Play("Cam Animation");
            }
        }

    }

    public void boomWave()
    {
        GetComponent<Animation>().Play("Wave Animation");
    }

}
