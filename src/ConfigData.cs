/// <summary>
/// 配置表（只有一行）
/// </summary>
public class ConfigData
{
    /// <summary>
    /// Every value is held as a string, so numeric use needs parsing by the reader.
    /// </summary>
    public string giftRewardCoinMin;
    public string giftRewardCoinMax;
    public string levelRedNumMax;
    public string onlineRewardTime;
    public string onlineRewardDiamondNum;
}
