// Stand-in for the Google Play Games plugin: incremental achievements kept in the shared in-memory record.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        /// <summary>Adds the steps to the achievement's count and calls back true.</summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            GameServicesRecord.Increment(achievementID, steps);
            if (callback != null)
                callback(true);
        }
    }
}
