/*
 * Runs the level-complete screen. SetLevelReward works out the reward for the current level, pays
 * it out, logs it and starts the StartAnimation coroutine. That coroutine reveals the panel parts
 * one after another with LeanTween scale tweens and counts each amount up on screen. The count-up
 * loops share the amount field and switch the audio source through EnableAudioSource, so the
 * counting sound plays only while a number is rising. The reward arrays are indexed by level
 * number, so they must hold an entry for every level that can be completed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AdsManagerManual;

public class LevelCompleteUiHandler : BaseUi 
{
    // names of text of the text 
    public Text taskBonusText;
    public Text levelBonusText;
    public Text totalBonusText;
    // tasks reward
    public int[] taskBonusReward;
    // level complete reward
    public int[] levelBonusReward;

    // add cash 
    private int totalReward;
    /// <summary>
    /// Stays 0, or keeps the last value read, when no GameController exists; the rewards are then
    /// taken from that index.
    /// </summary>
    private int currentLevel;

    // level counting object
    public LeanTweenType movementType;
    public GameObject levelCompleteObj;
    public GameObject taskObj;
    public GameObject taskCountObj;

    public GameObject levelBonusObj;
    public GameObject levelBonusCountObj;

    public GameObject totalRewardObj;
    public GameObject totalRewadCountObj;

    public GameObject replayButtonObj;
    public GameObject nextButtonObj;
    public GameObject homeButtonObj;

    
    // speed of tweening
    public float speed;
    // adding amount
    private int amount;

    public AudioSource audioSouce;

    void OnEnable()
    {
    }
	
    /// <summary>
    /// Must run before the animation, because it fills currentLevel and totalReward, which
    /// StartAnimation reads. The cash is added at once, before any counting is shown.
    /// </summary>
    public void SetLevelReward()
    {
        // update analytics
        if (GameController.instance)
        {
            currentLevel = GameController.instance.GetCurrentLevel();

            if (AdsManager.Instance)
                AdsManager.Instance.UpdateAnalytics("LevelCompleted_" + currentLevel);
        }

        // setting up total value
        totalReward = taskBonusReward[currentLevel] + levelBonusReward[currentLevel];
        // add cash
        if (GameController.instance)
            GameController.instance.storeScriptable.AddCash(totalReward);

        // add score to leader board
        if (GPGSHandler.Instance)
            GPGSHandler.Instance.AddLeaderBoardScore(totalReward);

        // begin animation
        StartCoroutine(StartAnimation());
    }

    /// <summary>
    /// This will start animation that level is complete rewards
    /// </summary>
    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(1f);

        // Each reveal tweens an element's scale to one over speed seconds with the chosen easing.
        // The fixed one-second waits between reveals set the pacing of the sequence.
        LeanTween.scale(levelCompleteObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);

        yield return new WaitForSeconds(1f);

        // task complete
        LeanTween.scale(taskObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);
        // show task complete change in tweening
        LeanTween.scale(taskCountObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);

        yield return new WaitForSeconds(1f);

        // show money in task
        amount = 0;
        // The audio source stays enabled only while the count below runs.
        EnableAudioSource(true);
        // Counts up in steps of 10, one step per wait. WaitForSeconds resumes no earlier than the
        // next frame, so the count rises about one step per frame. The test comes after the step,
        // so the shown number can pass the reward: with a reward of 25 it shows 10, 20, 30, and
        // the exact value is written after the loop.
        do
        {
            yield return new WaitForSeconds(0.001f);
            amount += 10;
            taskBonusText.text = "" + amount;
        }
        while (amount <= taskBonusReward[currentLevel]);

        EnableAudioSource(false);
        // Replaces the last counted value, which may have overshot, with the exact reward.
        taskBonusText.text = ""+ taskBonusReward[currentLevel];

        yield return new WaitForSeconds(1f);

        // level complete
        LeanTween.scale(levelBonusObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);
        LeanTween.scale(levelBonusCountObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);

        yield return new WaitForSeconds(1f);

        // show money in level bonus
        amount = 0;
        EnableAudioSource(true);
        do
        {
            yield return new WaitForSeconds(0.001f);
            amount += 10;
            levelBonusText.text = "" + amount;
        }
        while (amount <= levelBonusReward[currentLevel]);

        EnableAudioSource(false);
        levelBonusText.text = "" + levelBonusReward[currentLevel];

        yield return new WaitForSeconds(1f);

        // total reward
        LeanTween.scale(totalRewardObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);
        LeanTween.scale(totalRewadCountObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);

        yield return new WaitForSeconds(1f);

        // show money in total
        amount = 0;
        EnableAudioSource(true);
        // Counts the total in steps of 20 rather than 10. The same overshoot rule applies, and the
        // exact total is written after the loop.
        do
        {
            yield return new WaitForSeconds(0.0005f);
            amount += 20;
            totalBonusText.text = "" + amount;
        }
        while (amount <= totalReward);

        EnableAudioSource(false);
        totalBonusText.text = "" + totalReward;

        yield return new WaitForSeconds(1f);

        // animate button
        LeanTween.scale(replayButtonObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);
        LeanTween.scale(nextButtonObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);
        LeanTween.scale(homeButtonObj.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), speed).setEase(movementType);


        // Stops the other coroutines on this component. No yield follows, so the rest of this
        // method still runs in the same step.
        StopAllCoroutines();

        // The level-completed ad call comes only at the very end, after the buttons have been
        // revealed.
        if (AdsManager.Instance)
            AdsManager.Instance.OnLevelCompleted();
    }

    /// <summary>
    /// Turning the source on needs the sound setting to be on, while turning it off always happens,
    /// so the source is disabled after every count.
    /// </summary>
    private void EnableAudioSource(bool isEnable)
    {
        if (isEnable)
        {
            if (Constants.IsSoundOn())
                audioSouce.enabled = true;
        }
        else
        {
            audioSouce.enabled = false;
        }
    }
}
