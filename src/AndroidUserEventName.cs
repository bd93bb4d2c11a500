/// <summary>
/// 安卓用户属性事件名
/// </summary>
public enum AndroidUserEventName
{
    max_level_id,
    red_packet_max_level
}
