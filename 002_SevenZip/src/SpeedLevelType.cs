/// <summary>
/// Battle speed levels stored in PlayerPrefs: 1 is normal speed, 2 and 3 are faster.
/// </summary>
public enum SpeedLevelType
{
    Normal = 1,
}
