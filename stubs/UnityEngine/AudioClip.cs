// Stands in for the Unity engine's AudioClip: a blank placeholder, the sound is missing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
