/*
 * Sends this object's children to the portal station's TeleportEffect one at a time. Each
 * TeleportMosqito call teleports the next child by index, and once every child has been sent,
 * further calls do nothing.
 */
using UnityEngine;

public class AnimationTeleportObject : MonoBehaviour
{

    /// <summary>
    /// Index of the next child to send. It only grows, so no child is teleported twice.
    /// </summary>
    private int mosqitoNumber;
    // Use this for initialization
    void Start()
    {
        mosqitoNumber = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }


    public void TeleportMosqito(float speed)
    {
        if (mosqitoNumber < this.transform.childCount)
        {
            TeleportThis(this.transform.GetChild(mosqitoNumber).gameObject, speed);
            mosqitoNumber++;

        }
    }

    public void TeleportThis(GameObject obj, float speed)
    {
        // Uses the first registered building controller whose exact type is
        // PortalStationController, so one must be in the list before this runs.
        TeleportEffect tElf = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(PortalStationController))).GetComponent<TeleportEffect>();
        tElf.Teleport(obj, speed, false);      
    }

    private void DestroyObj()
    {
        Destroy(this.gameObject);
    }
}
