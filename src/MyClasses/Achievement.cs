/*
 * Tracks one achievement's progress against a target, which defaults to 1. SetProgress and
 * AddProgress return true only on the call that makes it earned.
 */
namespace MyClasses
{
    public class Achievement
    {
        public AchievementType achType;
        public int RewardPoints;
        public float TargetProgress;
        public bool Opened;
        public bool rewardCollected;
        public int cathegory;
        private int currentProgress;

        public Achievement(AchievementType type, int rewardPoints) : this(type, rewardPoints, 1)
        {
        }

        public Achievement(AchievementType type, int rewardPoints, int targetProgress)
        {
            achType = type;
            RewardPoints = rewardPoints;
            TargetProgress = targetProgress;
        }

        public bool Earned
        {
            get { return currentProgress >= TargetProgress; }
        }

        public int GetCurrentProgress()
        {
            return currentProgress;
        }

        public bool AddProgress(int amount)
        {
            return SetProgress(currentProgress + amount);
        }

        public bool SetProgress(int progress)
        {
            bool wasEarned = Earned;
            currentProgress = progress;
            // With target 3 and progress 2, AddProgress(1) returns true and a further
            // AddProgress(1) returns false; dropping progress below the target makes it unearned
            // again.
            return !wasEarned && Earned;
        }
    }
}
