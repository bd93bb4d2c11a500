/// <summary>
/// 本地存储的键名
/// </summary>
public enum LocalDataName
{
    /// <summary>
    /// Each member's ToString text is the storage key, so renaming a member loses the value saved
    /// under the old name.
    /// </summary>
    level,
    diamondNum,
    isAgreenAgreement,
    isSound,
    isBgm,
    isShock,
    signDate,
    signNum,
    levelRedPacketDate,
    levelGetRedPacketNum,
    turntableDate,
    onlineRewardDate,
    onlineRewardNum,
    redPacketMoney,
    maxLevel,
    loginDate,
    loginDay
}
