/// <summary>
/// 关卡表的一行
/// </summary>
public class LevelData
{
    /// <summary>
    /// Appended to levelModelPath to load the level model.
    /// </summary>
    public string prefabName;
    public string shootColor1;
    public string shootColor2;
    public string shootColor3;
    public string shootColor4;
    public string shootColor5;
    public string shootColor6;
    public string oneStarReward;
    public string twoStarReward;
    public string threeStarReward;
    public string levelRedProb;
    public string redNumMin;
    public string redNumMax;
    /// <summary>
    /// Parsed as a float when the countdown starts.
    /// </summary>
    public string countDownTime;
    /// <summary>
    /// Starting ball count, parsed with int.Parse.
    /// </summary>
    public string shootBallNum;
}
