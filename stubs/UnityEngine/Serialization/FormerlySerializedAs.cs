// Stands in for the Unity engine's FormerlySerializedAs attribute.
namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAs : System.Attribute
    {
        public string oldName;

        public FormerlySerializedAs(string oldName)
        {
            this.oldName = oldName;
        }
    }
}
