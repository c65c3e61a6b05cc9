namespace AdsManagerManual
{
    /// <summary>
    /// What a rewarded video pays: cash, or one watched video toward unlocking the selected pack.
    /// </summary>
    public enum RewardType
    {
        Cash,
        itemUnlock
    }

    public enum RewardedVideoResult
    {
        Completed,
        Skipped,
        Failed
    }

    /// <summary>
    /// AdsManager keeps a field of this type, but no line reads a member, so none is declared.
    /// </summary>
    public enum AdsPlatform
    {
    }
}
