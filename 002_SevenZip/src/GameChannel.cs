/// <summary>
/// 游戏对应渠道 代号
/// </summary>
public enum GameChannel
{
    /// <summary>
    /// Explicit channel codes 0 to 5; Default is 0.
    /// </summary>
    Default = 0,
    Inner = 1,
    Talvonor = 2,
    YD = 3,
    GV = 4,
    AppStore = 5
}
