namespace com.think.messages
{
    /// <summary>
    /// Star rewards stand at 15 in the reward item's tables; the two texture rewards lie past their end.
    /// </summary>
    public enum RewardType
    {
        Rewardtype_star = 15,
        Rewardtype_jiugongge = 20,
        Rewardtype_yess = 21,
    }
}
