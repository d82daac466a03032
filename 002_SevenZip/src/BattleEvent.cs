/// <summary>
/// Declares boss battle events and treasure box response events as two separate enums.
/// </summary>
public enum BossBattleEvent
{
    UpdateDetail,
    ClearCD,
    Result,
}

public enum TreasureBoxEvent
{
    Response,
    GetRewardResponse,
}
