/*
 * Flies the camera between viewpoints around a building. Each FlyTo method chooses a destination
 * pose and calls switchNewPosition, which records the start pose and time and sets the static fly
 * flag; Update then interpolates around curBuilding while both isActive and fly hold. Manage and
 * item flights first call addCameraAnim, which takes the building from CameraFly.newTarget and
 * disables CameraFly. When an Upgrade or Top flight ends, CameraFly is re-enabled, SetUpgradePos
 * is called and isActive toggles off; Top also re-centres, while Manage and Item flights leave
 * CameraFly disabled.
 */
using UnityEngine;

public class animManageCamera : MonoBehaviour
{
	public enum CameraState
    {
        Top,
        Upgrade,
        Manage,
        Item,
    }

    public CameraState curState;
    public GameObject curBuilding;
    public GameObject curSlot = null;

    public Vector3 upgPos;
    public Quaternion upgRot;
    public Transform allTrans;
    public Transform manageTrans;
    public Transform combPos;
    
    public bool isActive;

    public Vector3 startPos;
    public Vector3 targetPos;
    public Quaternion startRot;
    public Quaternion targetRot;

    private float startTime;
    public float journeyTime = 1.0f;
    /// <summary>
    /// Static, so the flag is shared by every instance and readable without a reference.
    /// </summary>
    public static bool fly;

    void Start()
    {
        isActive = false;
        fly = false;
        curState = CameraState.Upgrade;
    }

    void Update()
    {
        if (isActive && fly)
        {
            Vector3 center = curBuilding.transform.position;
            
            // Slerping the offsets from the building centre makes the path arc around the building
            // rather than cut straight through it.
            Vector3 start = startPos - center;
            Vector3 final = targetPos - center;

            // Elapsed fraction of journeyTime; with 1 s and 0.5 s elapsed the camera is halfway.
            // Values above 1 are clamped by Slerp and Lerp, so the frame that ends the flight
            // lands exactly on the target.
            float fracComplete = (Time.time - startTime) / journeyTime;

            transform.position = Vector3.Slerp(start, final, fracComplete);
            transform.rotation = Quaternion.Lerp(startRot, targetRot, fracComplete);
            transform.position += center;

            if (fracComplete > 1)
            {
                fly = false;
                switch(curState)
                {
                    case CameraState.Upgrade:
                    {
                        CameraFly flyCam = GetComponent<CameraFly>();
						flyCam.enabled = true;                        
						flyCam.SetUpgradePos();
                        isActive = !isActive;
                    }break;
                    case CameraState.Top:
                    {
                        CameraFly flyCam = GetComponent<CameraFly>();
						flyCam.enabled = true;                        
						flyCam.SetUpgradePos();
                        isActive = !isActive;
						flyCam.centeringCamera();
                    }break;
                }
            }
        }
    }

    public void FlyToUpgrade()
    {
		MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Building;
		Transform point1 = curBuilding.transform.FindChild("start point1");
        Transform point2 = curBuilding.transform.FindChild("start point2");

        float dist1 = Vector3.Distance(transform.position, point1.transform.position);
        float dist2 = Vector3.Distance(transform.position, point2.transform.position);

        // Uses the nearer of the two start points; on a tie, point2 wins.
        if (dist1 < dist2)
        {
            switchNewPosition(point1.position, point1.rotation);
        }
        else
        {
            switchNewPosition(point2.position, point2.rotation);
        }
        curState = CameraState.Upgrade;
        curSlot = curBuilding;
    }

    public void FlyToTop()
    {
        print("Top");
        if(curBuilding == null)
        {
            CameraFly flyCam = GetComponent<CameraFly>();
            curBuilding = flyCam.newTarget.gameObject;            
        }
        if (curSlot != null)
        {
            selectionController.blinkingOff(curSlot);
        }
        Transform point1 = curBuilding.transform.FindChild("start point1");
        Transform point2 = curBuilding.transform.FindChild("start point2");

        float dist1 = Vector3.Distance(transform.position, point1.transform.position);
        float dist2 = Vector3.Distance(transform.position, point2.transform.position);

        if (dist1 < dist2)
        {
            // The rotation looks from the chosen point toward the building centre, rather than
            // using the point's own rotation as the upgrade flight does.
            switchNewPosition(point1.position, Quaternion.LookRotation(-(point1.position - curBuilding.transform.position)));
        }
        else
        {
            switchNewPosition(point2.position, Quaternion.LookRotation(-(point2.position - curBuilding.transform.position)));
        }
        curState = CameraState.Top;
        curSlot = curBuilding;
    }

    public void FlyToManage()
    {
        // A repeated call while already in Manage is ignored, which keeps addCameraAnim from
        // overwriting the saved pose.
        if (curState != CameraState.Manage)
        {
            addCameraAnim();
            switchNewPosition(manageTrans.position, manageTrans.rotation);                        
            curState = CameraState.Manage;
        }
    }

    public void FlyToCurItem(GameObject item)
    {
		MainShopMenu.previousMenuState = MainShopMenu.PreviousMenuState.Special;
        addCameraAnim();
        selectionController.blinking(item);                
        curSlot = item;
        Transform manage = item.transform.FindChild("manage point");
        switchNewPosition(manage.position, manage.rotation);
        curState = CameraState.Item;
    }

    void addCameraAnim()
    {
        isActive = true;
        // Saves the pose from before the managed flight begins.
        upgPos = transform.position;
        upgRot = transform.rotation;
        CameraFly flyCam = GetComponent<CameraFly>();
        curBuilding = flyCam.newTarget.gameObject;                
		curSlot = curBuilding;
        manageTrans = curBuilding.transform.FindChild("manage point");       
        flyCam.enabled = false;
    }

    void switchNewPosition(Vector3 target, Quaternion rot)
    {
        // The start time and start pose are taken together, so Update's interpolation begins from
        // exactly where the camera is when this is called.
        startTime = Time.time;
        fly = true;
        startPos = transform.position;
        startRot = transform.rotation;
        targetPos = target;
        targetRot = rot;
    }
}
