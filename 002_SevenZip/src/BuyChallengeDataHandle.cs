/*
 * Applies a successful challenge purchase. It stores the parsed data, adds each earned item to the
 * bag with no expiry, and sets the remaining challenge count and diamond total. The response event
 * is raised last, so listeners read the updated state.
 */
using SimpleJSON;

public class BuyChallengeDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = BuyChallengeData.ParseBuyChallengeData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        foreach (var tData in data.earnItemList)
        {
            var bag = new BagItemData();
            bag.itemId = tData.itemId;
            bag.itemCount = tData.itemCount;
            bag.expiryDate = 0L;
            BagData.AddItem(bag);
        }
        PlayerCompeteData.UpdateLeftChallengeTime(data.buyChallengeTime);
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, data.NowDaimond);
        RaiseEvent(CompeteEvent.BuyChallengeDataRespose.ToString(), new object[0]);
    }
}
