/// <summary>
/// 安卓打点事件名
/// </summary>
public enum AndroidTrackEventName
{
    /// <summary>
    /// Each name is sent to Android as its string through SendTrackEventApi.
    /// </summary>
    level_start,
    level_result,
    level_revival,
    system_sigin_open,
    system_sigin_use,
    system_turntable_open,
    system_online_use
}
