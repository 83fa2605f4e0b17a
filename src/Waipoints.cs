/*
 * Holds the four storage waypoints that ShipMoving visits in order: EnteringPoint, Entering,
 * Exiting, ExitingPoint. ShipMoving recognises them by GameObject name, so those names must match.
 */
using UnityEngine;

public class Waipoints : MonoBehaviour {

    public GameObject EnteringPoint;
    public GameObject Entering;
    public GameObject Exiting;
    public GameObject ExitingPoint;

    public GameObject GetEnteringPoint()
    {
        return EnteringPoint;
    }

    public GameObject GetEntering()
    {
        return Entering;
    }

    public GameObject GetExiting()
    {
        return Exiting;
    }

    public GameObject GetExitingPoint()
    {
        return ExitingPoint;
    }
}
