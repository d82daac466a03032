using SimpleJSON;

/// <summary>
/// Handles the reply to viewing the arena challenge purchases: stores how many the player has
/// bought today, which BuyChallengePanel reads.
/// </summary>
public class ViewBuyChallengeDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        PlayerCompeteData.UpdateLeftChallengeTime(pJsonNode["buyChallenge"].AsInt);
    }
}
