using Assets._Scripts.Data;

namespace Assets._Scripts.Pack
{
    /// <summary>
    /// One pack's progress. Level ids run from 0 to levelCount - 1; each level keeps its attempt count,
    /// die count and best run. Calls without a level id act on the last played level.
    /// </summary>
    public class PackProgression
    {
        private readonly int _levelCount;
        private readonly int[] _attemptCounts;
        private readonly int[] _dieCounts;
        private readonly int[] _passedDistancePercents;
        private readonly float[] _passedDistances;
        private AbstractUserData _userData;

        public int LastPlayedLevelId { get; set; }

        public int LastUnlockedLevelId { get; private set; }

        public PackProgression(int packId, int levelCount, int lastUnlockLevelId)
        {
            _levelCount = levelCount;
            _attemptCounts = new int[levelCount];
            _dieCounts = new int[levelCount];
            _passedDistancePercents = new int[levelCount];
            _passedDistances = new float[levelCount];
            LastUnlockedLevelId = lastUnlockLevelId;
        }

        /// <summary>
        /// Links this progression to the user data that holds it.
        /// </summary>
        public void InitUserData(AbstractUserData userData)
        {
            _userData = userData;
        }

        public void IncrementLevelAttemptCount()
        {
            _attemptCounts[LastPlayedLevelId]++;
        }

        public int GetLevelAttemptCount()
        {
            return GetLevelAttemptCount(LastPlayedLevelId);
        }

        public int GetLevelAttemptCount(int levelId)
        {
            return _attemptCounts[levelId];
        }

        public void IncrementLevelDieCount()
        {
            _dieCounts[LastPlayedLevelId]++;
        }

        public int GetLevelDieCount()
        {
            return GetLevelDieCount(LastPlayedLevelId);
        }

        public int GetLevelDieCount(int levelId)
        {
            return _dieCounts[levelId];
        }

        /// <summary>
        /// Keeps the best run: percent and distance are stored together, and only when percent beats the
        /// stored percent, so a passed level stays passed.
        /// </summary>
        public void SetLevelPassedDistancePercent(int levelId, int percent, float distance)
        {
            if (percent <= _passedDistancePercents[levelId])
            {
                return;
            }

            _passedDistancePercents[levelId] = percent;
            _passedDistances[levelId] = distance;
        }

        public int GetLevelPassedDistancePercent()
        {
            return GetLevelPassedDistancePercent(LastPlayedLevelId);
        }

        public int GetLevelPassedDistancePercent(int levelId)
        {
            return _passedDistancePercents[levelId];
        }

        public float GetLevelPassedDistance()
        {
            return _passedDistances[LastPlayedLevelId];
        }

        public bool IsLevelPassed(int levelId)
        {
            return _passedDistancePercents[levelId] >= AbstractUserData.MaxPercent;
        }

        public bool IsLevelUnlocked(int levelId)
        {
            return levelId <= LastUnlockedLevelId;
        }

        /// <summary>
        /// Raises the last unlocked level to levelId and never lowers it.
        /// </summary>
        public void SetLevelUnlocked(int levelId)
        {
            if (levelId > LastUnlockedLevelId)
            {
                LastUnlockedLevelId = levelId;
            }
        }

        public bool IsLastLevel()
        {
            return IsLastLevel(LastPlayedLevelId);
        }

        public bool IsLastLevel(int levelId)
        {
            return levelId == _levelCount - 1;
        }
    }
}
