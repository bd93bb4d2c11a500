/// <summary>
/// 数字显示的样式
/// </summary>
public enum NumberType
{
    progress,
    signRewardNum,
    luckDraw
}
