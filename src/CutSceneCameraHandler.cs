/*
 * Runs a cut-scene on this object's camera: StartCutScene turns off whichever camera
 * MainShopMenu.previousMenuState points to, hides the quick menu stage and enables the cut-scene
 * camera, and EndCutScene restores them and then acts on EffectManager's current cut-scene type.
 * The other private steps spawn cut-scene prefabs, start fades, fly the camera to a star and play
 * sounds. Start caches all cameras from singletons, so those must exist before this component
 * starts. In Update, a first click shows a skip prompt and a second click ends the cut-scene.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.PublicEnum;

public class CutSceneCameraHandler : MonoBehaviour {

    public Camera battleCamera;
    public Camera baseCamera;
    public Camera mapCamera;
    public Camera GUICamera;
    public Camera cutSceneCamera;

    public Color fadeColor;
    /// <summary>
    /// Rebuilt on each FlyToStarCor call so that it spans that flight's duration.
    /// </summary>
    AnimationCurve movementCurve;

    void Start()
    {
        // Fetched once; cameras swapped out later are not picked up.
        cutSceneCamera = GetComponent<Camera>();
        battleCamera = BattleController.GetInstance().menu.battleCamera;
        baseCamera = BattleController.GetInstance().menu.mainCamera;
        mapCamera = BattleController.GetInstance().menu.mapCamera;
        GUICamera = QuickMenuHandlerScript.quickMenu.GetComponent<Camera>();
    }

    /// <summary>
    /// Armed by the first click in Update and cleared by each StartCutScene.
    /// </summary>
    bool skip = false;
    void StartCutScene()
    {
        skip = false;
        // EndCutScene switches on the same value to re-enable a camera, so changing
        // previousMenuState mid-scene would restore a different camera than the one disabled here.
        switch (MainShopMenu.previousMenuState)
        {
            case MainShopMenu.PreviousMenuState.Map:
                {
                    mapCamera.enabled = false;
                    GlobalMap.GMController.instanse.moveContainer.SetActive(false);
                }break;
            case MainShopMenu.PreviousMenuState.Battle:
                {
                    battleCamera.enabled = false;
                }break;
            default:
                {
                    baseCamera.enabled = false;
                }break;
        }

        QuickMenuHandlerScript.quickMenu.stage.visible = false;

        // Cleared for the duration of the scene; EndCutScene sets it back only when the tutorial
        // phase is End.
        TutorialBuildingManager.tutorEnded = false;

        cutSceneCamera.enabled = true;
    }

    void EndCutScene()
    {
        // Stopping the animation first means a skipped clip no longer moves the camera once the
        // other cameras are back.
        GetComponent<Animation>().Stop();
        cutSceneCamera.enabled = false;
        switch (MainShopMenu.previousMenuState)
        {
            case MainShopMenu.PreviousMenuState.Map:
                {
                    mapCamera.enabled = true;
                    GlobalMap.GMController.instanse.moveContainer.SetActive(true);
                }break;
            case MainShopMenu.PreviousMenuState.Battle:
                {
                    battleCamera.enabled = true;
                }break;
            default:
                {
                    baseCamera.enabled = true;
                }break;
        }

        if(TutorialBuildingManager.phase == Assets.Scripts.PublicEnum.TutorPhase.End)
        {
            TutorialBuildingManager.tutorEnded = true;
        }

        QuickMenuHandlerScript.quickMenu.stage.visible = true;

        EffectManager.GetInstance().DestroyFadeObject();
        EffectManager.GetInstance().DestroySkip();
        // Portal scenes hand off to the battle; System, Debris and Wormhole scenes destroy the
        // parent object holding the scene; any other type leaves it in place.
        switch (EffectManager.GetInstance().CurCutScene)
        {
            case EffectManager.CutSceneType.Portal:
                {
                    StartBattle();
                }break;
            case EffectManager.CutSceneType.System:
                {
                    DestroyParent();
                }break;
            case EffectManager.CutSceneType.Debris:
                {
                    DestroyParent();
                }break;
            case EffectManager.CutSceneType.Wormhole:
                {
                    DestroyParent();
                }break;

            default:
                {
                } break;
        }
    }

    void StartBattle()
    {
        BattleController.GetInstance().menu.TutorReinforceBtn();
    }

    void ShowWorkerInDebris()
    {
        transform.parent.GetComponentInChildren<workerAnimation>().GetComponent<Animation>().Play("WorkerDebris");
    }

    void DestroyParent()
    {
        if (transform.parent.gameObject != null)
        {
            Destroy(transform.parent.gameObject);
        }
    }

    void FadeActivate(float time)
    {
        // Black fade of the given duration, with 0 as the final argument, unlike the 1.5 used
        // after the star flight.
        EffectManager.GetInstance().StartFade(Color.black, Color.black, Color.black, time, 0f);
    }

    void GenerateSystemPrefab()
    {
        // Spawns the system prefab at the parent's position and rotation, parents it there and
        // points every LookAtTarget inside it at this camera.
        GameObject cont = Instantiate(Resources.Load("CutScenes/SystemContainer"), transform.parent.position, transform.parent.rotation) as GameObject;
        cont.transform.parent = transform.parent;

        LookAtTarget[] targets = cont.GetComponentsInChildren<LookAtTarget>();

        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].Target = this.gameObject;
        }

    }

    void FlyToStar(float time)
    {
        StartCoroutine("FlyToStarCor", time);
    }

    /// <summary>
    /// Stops the clip, then eases position and rotation from the current pose toward the nebula's
    /// star; endRot faces the star from the starting position, and timer grows only after each
    /// end-of-frame wait, so the last step may pass time.
    /// </summary>
    IEnumerator FlyToStarCor(float time)
    {   movementCurve = AnimationCurve.EaseInOut(0, 0, time, 1);
        float curveVal = 0;

        EffectManager.GetInstance().StartFade(fadeColor, Color.white, fadeColor, time, 0);
        GetComponent<Animation>().Stop();
        Vector3 startPos = transform.position;
        Vector3 endPos = transform.parent.GetComponentInChildren<NebulaScript>().star.position;

        Quaternion startRot = transform.rotation;
        Quaternion endRot = Quaternion.LookRotation(endPos - transform.position);

        float timer = 0;
        while (timer<time)
        {
            yield return new WaitForEndOfFrame();
            timer += Time.deltaTime;
            curveVal = movementCurve.Evaluate(timer);
            transform.position = Vector3.Lerp(startPos, endPos, curveVal);
            transform.rotation = Quaternion.Lerp(startRot, endRot, curveVal);
        }
        // After the flight, a second fade starts and the follow-up clip continues the scene.
        EffectManager.GetInstance().StartFade(fadeColor, Color.white, fadeColor, 0, 1.5f);
        GetComponent<Animation>().Play("CameraOpenSystemPart2");
    }

    /// <summary>
    /// Lays ships out in a triangle of rows: row n holds n ships, x = (−(n−1) + 2·idx)·4 centres
    /// each row (row 3 gives −8, 0, 8), and z = −(n−1)·4 steps each row back. A row is full when
    /// the running count equals (1 + (n−1)/2)·n, that is n(n+1)/2: 1, 3, 6. Ship types run from the
    /// highest index down to 1, and type i uses prefab i−1.
    /// </summary>
    void GenerateFleetWormhole()
    {
        BattleResultAnimation battleResAnim = battleCamera.transform.parent.GetComponentInChildren<BattleResultAnimation>();

        GameObject wormholeCont = Instantiate(Resources.Load("CutScenes/WormholeShips")) as GameObject;
        wormholeCont.transform.parent = transform.parent;
        wormholeCont.transform.localPosition = new Vector3(0, 0, -100);

        int count = 0;
        int a = System.Enum.GetNames(typeof(ShipType)).Length;

        Transform FirstShip = wormholeCont.GetComponentInChildren<LensFlare>().transform;


        int length = 1;
        int idx = 0;

        float x;
        float y;
        float z;

        int idxShips = 0;


        for (int i = a - 1; i > 0; i--)
        {
            count = UniverseSystemInfo.Ships[(ShipType)i];

            float interval = 4.0f;
           
            for (int j = 0; j < count; j++)
            {
                x = (-(length - 1) + 2 * idx) * interval;
                y = 0;
                z = -(length - 1) * interval;

                idx++;
                GameObject obj = GameObject.Instantiate<GameObject>(battleResAnim.shipPref[i - 1]);

                obj.transform.parent = wormholeCont.transform;
                obj.transform.localPosition = new Vector3(x, y, z);
                obj.transform.localEulerAngles = Vector3.zero;

                // The first ship is re-parented under the LensFlare object and its first child
                // becomes the warp effect's ship, which is why the wormhole animation starts here.
                if(idxShips==0)
                {
                    obj.transform.parent = FirstShip;

                    wormholeCont.GetComponentInChildren<CutSceneWarp>().ShipTransform = obj.transform.GetChild(0);
                    wormholeCont.GetComponent<Animation>().Play("FirstShipInWormHole");
                }

                if (idxShips + 1 == (1 + (length - 1) / 2.0f) * length)
                {
                    idx = 0;
                    length++;
                }

                idxShips++;
            }
        }
    }        

    void PlayLongFly()
    {
        AudioListCamera.container.Play(AudioListCamera.container.flyCutSceneLong);
    }

    void PlayShortFly()
    {
        AudioListCamera.container.Play(AudioListCamera.container.flyCutSceneShort);
    }

    void Update()
    {
        if (cutSceneCamera.enabled)
        {
            if (!skip)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    skip = true;
                    EffectManager.GetInstance().ShowSkip();
                }
            }
            else
            {
                // EndCutScene removes the skip prompt and fade itself as part of restoring the
                // scene.
                if (Input.GetMouseButtonDown(0))
                {
                    EffectManager.GetInstance().DestroySkip();
                    EndCutScene();   
                    EffectManager.GetInstance().DestroyFadeObject();
                }
            }
        }
    }
}
