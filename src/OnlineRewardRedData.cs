/// <summary>
/// 在线奖励红包表的一行：当天第getNum次领取给redNum的红包
/// </summary>
public class OnlineRewardRedData
{
    public string getNum;
    public string redNum;
}
