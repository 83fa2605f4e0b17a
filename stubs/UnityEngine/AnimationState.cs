// Stands in for the Unity engine's AnimationState: holds its values.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name;
        public bool enabled;
        public float weight;
        public float time;
        public float speed = 1f;
    }
}
