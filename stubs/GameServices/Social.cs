// Stand-in for Unity's Social API: a local player, achievements and scores in memory, screens that print them.
using System;

namespace UnityEngine
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
    }

    public static class Social
    {
        static ILocalUser user;

        public static ILocalUser localUser
        {
            get
            {
                if (user == null)
                    user = new LocalUser();
                return user;
            }
        }

        /// <summary>Keeps the achievement's progress (100 = unlocked) and calls back true.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            GameServicesRecord.Progress(achievementID, progress);
            if (callback != null)
                callback(true);
        }

        /// <summary>Keeps the board's best score and calls back true.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            GameServicesRecord.Score(board, score);
            if (callback != null)
                callback(true);
        }

        public static void ShowAchievementsUI()
        {
            GameServicesRecord.PrintAchievements();
        }

        public static void ShowLeaderboardUI()
        {
            GameServicesRecord.PrintScores();
        }

        class LocalUser : ILocalUser
        {
            bool signedIn;

            public bool authenticated
            {
                get { return signedIn; }
            }

            public string userName
            {
                get { return signedIn ? "LocalPlayer" : ""; }
            }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once in this stub; on a real platform it can fail or
                // call back later.
                signedIn = true;
                if (callback != null)
                    callback(true);
            }
        }
    }
}
