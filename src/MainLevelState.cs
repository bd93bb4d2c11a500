/// <summary>
/// 首页关卡条目的状态
/// </summary>
public enum MainLevelState
{
    Default,
    Light,
    Finish
}
