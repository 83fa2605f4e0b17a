// Stands in for the waypoint path mover: holds whether it is moving; there is no path to follow here.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public bool onStart;
    public bool moving;

    void Start()
    {
        if (onStart)
        {
            StartMove();
        }
    }

    public void StartMove()
    {
        moving = true;
    }
}
