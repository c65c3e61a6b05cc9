/*
 * Records achievement progress on a ScriptableObject asset and forwards it to the GPGSHandler
 * singleton. Gameplay reports kills, pickups and puzzles through the public methods. Each of these
 * marks the matching local record and, when the handler reports a connection, also sends the
 * unlock or increment online. Incremental counts grow locally only while not connected, so they
 * hold just what was earned offline. AddAchievementThatSavedLocally later replays the stored
 * counts and one-time flags to the handler and then resets the counts. The private current fields
 * are scratch slots shared by the find and add helpers.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adds a create-menu entry for this asset type. The lists below are filled per asset in the
/// inspector, and an enum value with no record in them is silently ignored by every add method.
/// </summary>
[CreateAssetMenu(menuName = "GPGSDataRecorder", fileName = "GPGSDataRcorder", order = 1)]
public class GPGSDataRecorder : ScriptableObject
{
    /// <summary>
    /// Backing field for PlayerName; only that property uses it here.
    /// </summary>
    public string playerName;

    /// <summary>
    /// One record per one-time achievement. Lookups stop at the first record whose enum matches, so
    /// a later duplicate is never set by the add methods.
    /// </summary>
    public List<OnceAchievement> lOneTimeAchievement;
    /// <summary>
    /// Incremental records whose achievedYet holds only amounts earned while not connected, cleared
    /// after each replay.
    /// </summary>
    public List<AchievementIncremental> lIncrementalAchievement;

    /// <summary>
    /// Unity stores enum fields as their integer value, so inserting or reordering members would
    /// remap the records already saved in the asset; new members belong at the end.
    /// </summary>
    public enum IncrementalAchievements
    {
        none,
        /// <summary>
        /// Every non-grenade kill adds to this tally.
        /// </summary>
        KillEnemy,
        KillWithHeadShot,
        KillWithBodyShot,
        KillWithAK47,
        KillWithSniper,
        KillWithShotGun,
        KillWithKnife,
        KillWithPistol,
        KillWithMp5,
        KillWithM4,
        /// <summary>
        /// This is the only incremental tally a grenade kill adds to.
        /// </summary>
        KillWithGrenades
    }

    /// <summary>
    /// none is 0, the default for a new record, and no switch below has a case for it.
    /// </summary>
    public enum OneTimeAchievements
    {
        none,
        /// <summary>
        /// Set only by non-grenade kills; grenade kills set Kill1EnemyWithGrenade instead.
        /// </summary>
        kill1Enemy,
        kill1EnemyWithAk47,
        kill1EnemyWithSniper,
        kill1EnemyWithShotGun,
        kill1EnemyWithPistol,
        kill1EnemyWithKnife,
        kill1EnemyWithMp5,
        Kill1EnemyWithM4,
        Kill1EnemyWithGrenade,
        FindKnife,
        FindPistol,
        FindShotGun,
        FindAmmo,
        FindGrenade,
        FindM4,
        FindMP5,
        FindAK47,
        FindSinper,

        SolveAPuzzle
    }

    /// <summary>
    /// Serializable so Unity shows and saves it inside the list on the asset.
    /// </summary>
    [System.Serializable]
    public class AchievementIncremental
    {
        /// <summary>
        /// A label for the inspector; no method in this class reads it.
        /// </summary>
        public string nameOfAchievement;
        /// <summary>
        /// Key used both by FindIncrementalAchievement and by the replay switch to pick the record
        /// and its online id.
        /// </summary>
        public IncrementalAchievements incrementalAchievement;
        /// <summary>
        /// Set once achievedYet reaches AmountToComplete; while true, further local adds are
        /// dropped. Cleared only by FlushIncrementalAchievement.
        /// </summary>
        public bool isAchievementCompleted;
        /// <summary>
        /// Local target only; the amount sent online on replay is achievedYet, not this value. A
        /// target of 0 completes on the first add of a non-negative amount.
        /// </summary>
        public int AmountToComplete;
        /// <summary>
        /// Sent as one increment by the replay, then reset to 0.
        /// </summary>
        public int achievedYet;
    }

    /// <summary>
    /// Serializable record for one-time achievements.
    /// </summary>
    [System.Serializable]
    public class OnceAchievement
    {
        public string nameOfAchievement;
        public OneTimeAchievements oneTimeAchievement;
        /// <summary>
        /// Set by AddOneTimeAchievement whether or not the handler is connected, and cleared only
        /// by FlushOneTimeAchievement. The replay does not clear it, so each replay sends the
        /// unlock again.
        /// </summary>
        public bool isAchievementDone;
    }

    /// <summary>
    /// Plain pass-through to playerName with no checks.
    /// </summary>
    public string PlayerName
    {
        get
        {
            return playerName;
        }
        set
        {
            playerName = value;
        }
    }

    /// <summary>
    /// Hold the record most recently found by the find helpers, which the add helpers read right
    /// after the lookup.
    /// </summary>
    private AchievementIncremental currentIncrementalAchievement;
    private OnceAchievement currentOnceAchievement;

    /// <summary>
    /// Clears every local count, completed flag and done flag; nothing is sent online.
    /// </summary>
    public void FlushAllAchievements()
    {
        FlushIncrementalAchievement();
        FlushOneTimeAchievement();
    }

    /// <summary>
    /// Resets each record to 0 and not completed, so the next replay sends nothing for it until new
    /// offline progress arrives.
    /// </summary>
    private void FlushIncrementalAchievement()
    {
        for (int i = 0; i < lIncrementalAchievement.Count; i++)
        {
            lIncrementalAchievement[i].achievedYet = 0;          
            lIncrementalAchievement[i].isAchievementCompleted = false;
        }
    }

    private void FlushOneTimeAchievement()
    {
        for (int i = 0; i < lOneTimeAchievement.Count; i++)
        {
            lOneTimeAchievement[i].isAchievementDone = false;
        }     
    }
    
    /// <summary>
    /// Sets the local done flag even when connected. If no record matches, the call does nothing.
    /// </summary>
    private void AddOneTimeAchievement(OneTimeAchievements achievementType)
    {
        currentOnceAchievement = FindOnceAchievement(achievementType);
        if (currentOnceAchievement != null)
        {
            currentOnceAchievement.isAchievementDone = true;            
        }
    }

    /// <summary>
    /// Linear scan returning the first record with this enum value; when the list has entries and
    /// none match, the last iteration leaves null. Example: for the list FindAmmo, FindKnife and
    /// the search FindKnife, index 0 sets null, then index 1 stores that record and breaks.
    /// </summary>
    private OnceAchievement FindOnceAchievement(OneTimeAchievements achievementType)
    {
        for (int i = 0; i < lOneTimeAchievement.Count; i++)
        {
            if (lOneTimeAchievement[i].oneTimeAchievement == achievementType)
            {
                currentOnceAchievement = lOneTimeAchievement[i];
                break;
            }
            else currentOnceAchievement = null;
        }
        return currentOnceAchievement;
    }

    /// <summary>
    /// Once completed, further amounts are ignored, so achievedYet stops at the first value that
    /// reached the target, e.g. target 10, adds of 6 then 6 leave 12. Amounts made while signed in
    /// are sent at once and not kept, so the replay does not send them again.
    /// </summary>
    private void AddIncrementalAchievement(IncrementalAchievements achievementType,int amount)
    {
        // With no handler instance at all, the amount is still kept locally, just as when not
        // connected.
        if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected()) return;
        currentIncrementalAchievement = FindIncrementalAchievement(achievementType);
        if (currentIncrementalAchievement != null)
        {
            if (currentIncrementalAchievement.isAchievementCompleted) return;
            currentIncrementalAchievement.achievedYet += amount;            
            // Because the test is >=, hitting the target exactly completes it: with a target of
            // 10, adds of 4 and 6 give 10 and set the flag.
            if (currentIncrementalAchievement.achievedYet >= currentIncrementalAchievement.AmountToComplete)
            {
                currentIncrementalAchievement.isAchievementCompleted = true;
            }
        }
    }

    /// <summary>
    /// Same scan as FindOnceAchievement, over the incremental list.
    /// </summary>
    private AchievementIncremental FindIncrementalAchievement(IncrementalAchievements achievementType)
    {
        for (int i = 0; i < lIncrementalAchievement.Count; i++)
        {            
            if (lIncrementalAchievement[i].incrementalAchievement == achievementType)
            {
                currentIncrementalAchievement = lIncrementalAchievement[i];
                break;
            }
            else currentIncrementalAchievement = null;
        } 
        return currentIncrementalAchievement;
    }

    /// <summary>
    /// Sends the amounts online when connected; only those made offline are kept for later
    /// replay. A grenade kill skips the head/body and weapon tallies entirely.
    /// </summary>
    public void EnemyKillAchievement(bool isGrenadeKill, bool isHeadShot, string gunName, int amount)
    {        
        // The local add comes first. AddIncrementalAchievement itself skips when connected, so
        // each amount goes either to the local count or online, never to both.
        if (isGrenadeKill)
        {
            // The one-time flag is set locally in both cases and is also sent online when
            // connected.
            AddOneTimeAchievement(OneTimeAchievements.Kill1EnemyWithGrenade);
            AddIncrementalAchievement(IncrementalAchievements.KillWithGrenades, amount);

            // Online calls pass string ids to GPGSHandler, and every UnlockAchievement call in
            // this class passes false as its second argument.
            if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
            {
                GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_GRENADE", false);
                GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_GRENADE", amount);
            }
        }
        else
        {
            AddOneTimeAchievement(OneTimeAchievements.kill1Enemy);
            AddIncrementalAchievement(IncrementalAchievements.KillEnemy, amount);
            if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
            {
                GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY", false);
                GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS", amount);
            }
            // Head and body tallies are exclusive: each non-grenade kill adds the amount to
            // exactly one of them, on top of the overall kill tally.
            if (isHeadShot)
            {
                AddIncrementalAchievement(IncrementalAchievements.KillWithHeadShot, amount);
                if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                {
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_HEADSHOT", amount);
                }
            }
            else
            {
                AddIncrementalAchievement(IncrementalAchievements.KillWithBodyShot, amount);
                if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                {
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_BODYSHOT", amount);
                }
            }

            // Weapon tallies come last and only for non-grenade kills; an unrecognised gunName
            // adds nothing here.
            AddEnemyAndGunAchievement(gunName, amount);
        }
    }

    /// <summary>
    /// Maps the gun name to its one-time and incremental records and online ids. Matching is exact
    /// and case-sensitive, so "ShotGun" counts but "Shotgun" falls to default, as does a null name.
    /// </summary>
    void AddEnemyAndGunAchievement(string gunName,int amount)
    {
        switch (gunName)
        {
            case "Pistol":
                {
                    AddOneTimeAchievement(OneTimeAchievements.kill1EnemyWithPistol);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithPistol, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_PISTOL", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_PISTOL", amount);
                    }
                    break;
                }
            case "Knife":
                {
                    AddOneTimeAchievement(OneTimeAchievements.kill1EnemyWithKnife);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithKnife, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_KNIFE", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_KNIFE", amount);
                    }
                    break;
                }
            case "AK47":
                {
                    AddOneTimeAchievement(OneTimeAchievements.kill1EnemyWithAk47);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithAK47, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_AK47", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_AK47", amount);
                    }
                    break;
                }
            case "Sniper":
                {
                    AddOneTimeAchievement(OneTimeAchievements.kill1EnemyWithSniper);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithSniper, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_SNIPER", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_SNIPER", amount);
                    }
                    break;
                }
            case "ShotGun":
                {
                    AddOneTimeAchievement(OneTimeAchievements.kill1EnemyWithShotGun);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithShotGun, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_SHOTGUN", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_SHOTGUN", amount);
                    }
                    break;
                }
            case "Mp5":
                {
                    AddOneTimeAchievement(OneTimeAchievements.kill1EnemyWithMp5);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithMp5, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_MP5", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_MP5", amount);
                    }
                    break;
                }
            case "M4":
                {
                    AddOneTimeAchievement(OneTimeAchievements.Kill1EnemyWithM4);
                    AddIncrementalAchievement(IncrementalAchievements.KillWithM4, amount);
                    if (GPGSHandler.Instance != null && GPGSHandler.Instance.IsGPGSConnected())
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_M4", false);
                        GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_M4", amount);
                    }
                    break;
                }
    
            // Grenades have no case here because grenade kills never reach this method.
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the local flag for any value, then sends an unlock for the pickup values listed below.
    /// Unlike the kill path, it checks only that a handler instance exists, not IsGPGSConnected, so
    /// the unlock is passed to the handler while not connected too.
    /// </summary>
    public void AddPickUpAchievement(OneTimeAchievements typeOfAchivement)
    {
        AddOneTimeAchievement(typeOfAchivement);
        switch (typeOfAchivement)
        {
            case OneTimeAchievements.FindAmmo:
                {                    
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_AMMO", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindGrenade:
                {
                   
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_GRENADE", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindKnife:
                {
                    
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_KNIFE", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindM4:
                {
                   
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_M4", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindMP5:
                {
                    
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_MP5", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindPistol:
                {
                   
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_PISTOL", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindShotGun:
                {
                    
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_SHOTGUN", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindSinper:
                {
                    
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_SNIPER", false);
                    }
                    break;
                }
            case OneTimeAchievements.FindAK47:
                {
                    
                    if (GPGSHandler.Instance != null)
                    {
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_AK47", false);
                    }
                    break;
                }
            // Kill and puzzle values passed here get only the local flag.
            default:
                break;
        }
    }

    /// <summary>
    /// Puzzle values are stored only as the local flag; neither this method nor the replay switch
    /// sends SolveAPuzzle online.
    /// </summary>
    public void AddPuzzleAchievement(OneTimeAchievements typeOfAchievement)
    {
        AddOneTimeAchievement(typeOfAchievement);
    }

    /// <summary>
    /// Replays offline progress: each incremental count above 0 is sent as one increment, and each
    /// done flag as an unlock. Only the incremental records are reset afterwards, so calling this
    /// twice sends counts once but unlocks twice. Example: 3 offline AK47 kills send 3 to the AK47
    /// id, and the count then returns to 0.
    /// </summary>
    public void AddAchievementThatSavedLocally()
    {
        // incremental achievements
        for (int i = 0; i < lIncrementalAchievement.Count; i++)
        {
            // The record's own enum picks the online id, and its data supplies the count.
            AddIncrementalAchievementOnConnect(lIncrementalAchievement[i].incrementalAchievement,lIncrementalAchievement[i]);
        }

        // one time achievement
        for(int i = 0; i < lOneTimeAchievement.Count; i++)
        {
            AddOneTimeAchievementOnConnect(lOneTimeAchievement[i].oneTimeAchievement, lOneTimeAchievement[i]);
        }

        // Must run after both loops so the counts go out before they are cleared. It runs even
        // when no handler instance exists, and in that case the counts are dropped without being
        // sent.
        FlushIncrementalAchievement();
    }

    /// <summary>
    /// Each case calls the handler only when the count is positive, so a zero count makes no call.
    /// </summary>
    private void AddIncrementalAchievementOnConnect(IncrementalAchievements achievementType, AchievementIncremental achievementData)
    {
        switch (achievementType)
        {                       
            case IncrementalAchievements.KillEnemy:
                if (GPGSHandler.Instance != null)
                {
                    // A completed record still sends its full count, which can exceed
                    // AmountToComplete, because the last add before completion is kept whole.
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS", achievementData.achievedYet);
                }
                
                break;
            case IncrementalAchievements.KillWithAK47:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_AK47", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithBodyShot:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_BODYSHOT", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithGrenades:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_GRENADE", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithHeadShot:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_HEADSHOT", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithKnife:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_KNIFE", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithM4:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_M4", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithMp5:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_MP5", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithPistol:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_PISTOL", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithShotGun:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_SHOTGUN", achievementData.achievedYet);
                }
                break;
            case IncrementalAchievements.KillWithSniper:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.achievedYet > 0)
                    GPGSHandler.Instance.AddIncrementalAchievement("ACHIEVEMENT_ID_KILLS_SNIPER", achievementData.achievedYet);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlocks online every one-time record whose local flag is set; records that are not set make
    /// no call. It covers the pickup and kill values.
    /// </summary>
    private void AddOneTimeAchievementOnConnect(OneTimeAchievements achievementType, OnceAchievement achievementData)
    {
        switch (achievementType)
        {
            case OneTimeAchievements.FindAmmo:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_AMMO", false);
                }
                break;
            case OneTimeAchievements.FindGrenade:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_GRENADE", false);
                }
                break;
            case OneTimeAchievements.FindKnife:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_KNIFE", false);
                }
                break;
            case OneTimeAchievements.FindM4:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_M4", false);
                }
                break;
            case OneTimeAchievements.FindMP5:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_MP5", false);
                }
                break;
            case OneTimeAchievements.FindPistol:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_PISTOL", false);
                }
                break;
            case OneTimeAchievements.FindShotGun:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_SHOTGUN", false);
                }
                break;
            case OneTimeAchievements.FindSinper:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_SNIPER", false);
                }
                break;
            case OneTimeAchievements.FindAK47:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_FIND_AK47", false);
                }
                break;
            case OneTimeAchievements.kill1Enemy:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY", false);
                }
                break;
            case OneTimeAchievements.kill1EnemyWithAk47:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_AK47", false);
                }
                break;
            case OneTimeAchievements.Kill1EnemyWithGrenade:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_GRENADE", false);
                }
                break;
            case OneTimeAchievements.kill1EnemyWithKnife:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_KNIFE", false);
                }
                break;
            case OneTimeAchievements.Kill1EnemyWithM4:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_M4", false);
                }
                break;
            case OneTimeAchievements.kill1EnemyWithMp5:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_MP5", false);
                }
                break;
            case OneTimeAchievements.kill1EnemyWithPistol:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_PISTOL", false);
                }
                break;
            case OneTimeAchievements.kill1EnemyWithShotGun:
                if (GPGSHandler.Instance != null)
                {
                    if(achievementData.isAchievementDone)
                    GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_SHOTGUN", false);
                }
                break;
            case OneTimeAchievements.kill1EnemyWithSniper:
                if (GPGSHandler.Instance != null)
                {
                    if (achievementData.isAchievementDone)
                        GPGSHandler.Instance.UnlockAchievement("ACHIEVEMENT_ID_KILL_FIRST_ENEMY_SNIPER", false);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stored in PlayerPrefs rather than on the asset, so every instance of this class shares it
    /// and it survives FlushAllAchievements. Reads return 0 until a value is set.
    /// </summary>
    public int LeaderBoardScore
    {
        get
        {
            return PlayerPrefs.GetInt("LearderBoardScore",0);
        }
        set
        {
            PlayerPrefs.SetInt("LearderBoardScore", value);
        }
    }
}
