// Stands in for the Unity engine's IScore.
namespace UnityEngine.SocialPlatforms
{
    public interface IScore
    {
        string leaderboardID { get; }
        long value { get; }
        string userID { get; }
    }
}
