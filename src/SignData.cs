/// <summary>
/// 签到表的一行
/// </summary>
public class SignData
{
    public string itemId;
    public string itemNum;
    public string redNum;
}
