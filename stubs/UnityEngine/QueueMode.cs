// Stands in for the Unity engine's QueueMode.
namespace UnityEngine
{
    public enum QueueMode
    {
        CompleteOthers,
        PlayNow
    }
}
