/// <summary>
/// 广告类型
/// </summary>
public enum AdType
{
    float_ad,
    native_ad,
    native_ad_banner,
    reward_video
}
