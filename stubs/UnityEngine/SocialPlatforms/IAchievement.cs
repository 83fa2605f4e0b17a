// Stands in for the Unity engine's IAchievement.
namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
    }
}
