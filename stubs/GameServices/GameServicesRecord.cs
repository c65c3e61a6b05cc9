// Stand-in for the game services' servers: the one in-memory record of achievements and best scores.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

internal static class GameServicesRecord
{
    class Achievement
    {
        public string id;
        public double progress;
        public int steps;
        public bool incremented;
    }

    // Made on first use, so a fresh start has none.
    static List<Achievement> achievements;
    static List<KeyValuePair<string, long>> scores;

    static Achievement Find(string achievementID)
    {
        if (achievements == null)
            achievements = new List<Achievement>();
        Achievement a = achievements.Find(x => x.id == achievementID);
        if (a == null)
        {
            a = new Achievement { id = achievementID };
            achievements.Add(a);
        }
        return a;
    }

    /// <summary>Keeps the highest progress reported; 100 means unlocked.</summary>
    public static void Progress(string achievementID, double progress)
    {
        Achievement a = Find(achievementID);
        if (progress > a.progress)
            a.progress = progress;
    }

    public static void Increment(string achievementID, int steps)
    {
        Achievement a = Find(achievementID);
        // Steps only add up here and never change progress, so an achievement reached by
        // increments never counts as unlocked; Google Play Games unlocks an incremental
        // achievement once its steps reach the total.
        a.steps += steps;
        a.incremented = true;
    }

    /// <summary>Keeps the board's best score.</summary>
    public static void Score(string board, long score)
    {
        if (scores == null)
            scores = new List<KeyValuePair<string, long>>();
        int i = scores.FindIndex(s => s.Key == board);
        if (i < 0)
            scores.Add(new KeyValuePair<string, long>(board, score));
        else if (score > scores[i].Value)
            scores[i] = new KeyValuePair<string, long>(board, score);
    }

    public static void PrintAchievements()
    {
        if (achievements == null || achievements.Count == 0)
        {
            Debug.Log("Achievements: none");
            return;
        }
        foreach (Achievement a in achievements)
        {
            string state = a.progress >= 100 ? "unlocked" : a.progress.ToString(CultureInfo.InvariantCulture) + "%";
            if (a.incremented)
                state = a.progress > 0 ? state + ", " + a.steps + " steps" : a.steps + " steps";
            Debug.Log("Achievement " + a.id + ": " + state);
        }
    }

    public static void PrintScores()
    {
        if (scores == null || scores.Count == 0)
        {
            Debug.Log("Leaderboard: no scores");
            return;
        }
        foreach (KeyValuePair<string, long> s in scores)
            Debug.Log("Leaderboard " + s.Key + ": " + s.Value);
    }
}
