using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Sign-in, achievements and the leaderboard of the game services. Progress made while signed out
/// is kept in gpgsDataRecorder and replayed after sign-in. Every service call except sign-in
/// happens only while signed in. One instance is kept across scene loads.
/// </summary>
public class GPGSHandler : Singleton<GPGSHandler>
{
    private const string LeaderBoardId = "LEADERBOARD_ID_SCORE";

    /// <summary>
    /// The GPGSDataRecorder asset: offline achievement progress, player name and total score.
    /// </summary>
    public GPGSDataRecorder gpgsDataRecorder;

    /// <summary>
    /// Signs in. On success the player's name is recorded and what was recorded offline is sent.
    /// Then, signed in or not, when isStartLevelLoading is set the loader moves on to the next
    /// scene.
    /// </summary>
    public void Connect(bool isStartLevelLoading, InitialSceneLoading initialSceneLoading)
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                gpgsDataRecorder.PlayerName = Social.localUser.userName;
                gpgsDataRecorder.AddAchievementThatSavedLocally();
            }
            else
            {
                Debug.Log("Game services sign-in failed");
            }

            // The loader may be gone by the time the answer comes.
            if (isStartLevelLoading && initialSceneLoading)
            {
                initialSceneLoading.StartLevelLoading();
            }
        });
    }

    public bool IsGPGSConnected()
    {
        return Social.localUser.authenticated;
    }

    /// <summary>
    /// Reports the achievement as complete. With isPlaySound, the achievement sound plays once the
    /// service accepts it.
    /// </summary>
    public void UnlockAchievement(string achievementId, bool isPlaySound)
    {
        if (!IsGPGSConnected())
        {
            return;
        }
        Social.ReportProgress(achievementId, 100.0, (bool success) =>
        {
            if (success && isPlaySound && SoundController.Instance)
            {
                SoundController.Instance.PlayAchievementSound();
            }
        });
    }

    public void AddIncrementalAchievement(string achievementId, int steps)
    {
        if (!IsGPGSConnected())
        {
            return;
        }
        PlayGamesPlatform.Instance.IncrementAchievement(achievementId, steps, (bool success) =>
        {
            if (!success)
            {
                Debug.Log("Achievement " + achievementId + " was not incremented by " + steps);
            }
        });
    }

    /// <summary>
    /// The score is added to the saved total, which is reported whole, so scores made while signed
    /// out reach the leaderboard with the next report.
    /// </summary>
    public void AddLeaderBoardScore(int score)
    {
        gpgsDataRecorder.LeaderBoardScore += score;
        if (!IsGPGSConnected())
        {
            return;
        }
        Social.ReportScore(gpgsDataRecorder.LeaderBoardScore, LeaderBoardId, (bool success) =>
        {
            if (!success)
            {
                Debug.Log("Leaderboard score was not reported");
            }
        });
    }

    /// <summary>
    /// Recorded locally only, as the recorder does for puzzles.
    /// </summary>
    public void AddPuzzleAchievement(GPGSDataRecorder.OneTimeAchievements achievement)
    {
        gpgsDataRecorder.AddPuzzleAchievement(achievement);
    }

    public void ShowAchievementsUi()
    {
        if (IsGPGSConnected())
        {
            Social.ShowAchievementsUI();
        }
    }

    public void ShowLeaderBoardUi()
    {
        if (IsGPGSConnected())
        {
            Social.ShowLeaderboardUI();
        }
    }
}
