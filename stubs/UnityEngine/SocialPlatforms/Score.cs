// Stands in for the Unity engine's leaderboard score: holds its values.
namespace UnityEngine.SocialPlatforms
{
    public class Score : IScore
    {
        public string leaderboardID { get; private set; }
        public long value { get; private set; }
        public string userID { get; private set; }

        public Score(string leaderboardID, long value, string userID)
        {
            this.leaderboardID = leaderboardID;
            this.value = value;
            this.userID = userID;
        }
    }
}
