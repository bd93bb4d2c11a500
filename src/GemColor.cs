/// <summary>
/// 宝石颜色：0 留给BaseGem表示未标记，颜色k对应射球颜色表的第k项
/// </summary>
public enum GemColor
{
    red = 1,
    orange = 2,
    yellow = 3,
    green = 4,
    blue = 5,
    purple = 6
}
