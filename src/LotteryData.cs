/// <summary>
/// 幸运转盘表的一行：prob1 当天第一次的权重，prob2 之后的权重
/// </summary>
public class LotteryData
{
    public string prob1;
    public string prob2;
    public string itemId;
    public string itemNum;
}
