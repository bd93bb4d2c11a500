/// <summary>
/// 广告场景
/// </summary>
public enum AdSituation
{
    /// <summary>
    /// These names are sent to Android as strings and matched back in RewardVideoOver.
    /// </summary>
    cj_main_interface,
    cj_level_interface,
    cj_win,
    cj_fail,
    cj_revival,
    cj_set_up,
    cj_sign_in,
    cj_get_reward,
    cj_turntable,
    cj_red_packet
}
