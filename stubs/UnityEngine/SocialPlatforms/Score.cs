// Stands in for the Unity engine's leaderboard score: holds its value.
namespace UnityEngine.SocialPlatforms
{
    public class Score : IScore
    {
        public long value { get; private set; }

        public Score(long value)
        {
            this.value = value;
        }
    }
}
