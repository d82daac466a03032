/// <summary>
/// Two enums numbered from zero: stage data events and treasure kinds.
/// </summary>
public enum StageDataEvent
{
    StageDataResponse,
    StageDataEventUpdateAllChapter,
    StageDataEventUpdateChapter
}

public enum TreasureType
{
    Coin,
    Chest
}
