// Stands in for the Unity engine's RequireComponent attribute: names the component a class needs beside it.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : System.Attribute
    {
        public System.Type requiredComponent;

        public RequireComponent(System.Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }
}
