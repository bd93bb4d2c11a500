/// <summary>
/// 钻石变化的来源
/// </summary>
public enum DiamondType
{
    gameWin,
    gameFail,
    gameGift,
    onlineReward,
    revive,
    sign,
    turntable
}
