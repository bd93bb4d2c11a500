/// <summary>
/// 读取的数据表
/// </summary>
public enum LoadDataType
{
    levelData,
    lotteryData,
    signData,
    config,
    onlineRewardRed
}
