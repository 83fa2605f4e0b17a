// Stands in for the mesh-combining component: nothing is drawn here, so there is nothing to combine.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
}
