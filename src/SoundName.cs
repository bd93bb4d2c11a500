/// <summary>
/// 音效名，也是Resources下Sound文件夹里的文件名
/// </summary>
public enum SoundName
{
    /// <summary>
    /// Only bgmusic is routed to the music source; every other name plays as a one-shot effect.
    /// </summary>
    bgmusic,
    button,
    fuhuo,
    getCoin,
    getCoinlose,
    getitem,
    gift,
    levelStart,
    lose,
    win
}
