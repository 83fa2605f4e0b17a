// Stands in for the Unity player's script execution order: activates its target once the components before it have started.
using UnityEngine;

namespace Host
{
    public class ActivateOnStart : MonoBehaviour
    {
        public GameObject target;

        void Start()
        {
            target.SetActive(true);
        }
    }
}
