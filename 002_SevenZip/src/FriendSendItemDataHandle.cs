/*
 * Applies a send-item response. It stores the parsed data, increments the present count on the
 * stored friend-claim view and syncs each spent resource before raising the send-item event.
 */
using SimpleJSON;

public class FriendSendItemDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendSendItemData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        var pData = Singleton<DataManager>.Instance.getData<FriendViewFriendClaimData>();
        pData.PresentCount++;

        foreach (var v in data.costResourceDataList)
        {
            var type = v.Type;
            // Currency-like costs refresh the whole player detail, and player and hero experience
            // costs do nothing. Item costs remove the item whose id is Value1 and count is Value2
            // from the bag, and hero costs re-request the hero list. Types not listed match no
            // case and are skipped.
            switch (type)
            {
                case ResourceType.Gold:
                case ResourceType.Diamond:
                case ResourceType.Energy:
                case ResourceType.Honour:
                case ResourceType.Contribution:
                case ResourceType.BattleFieldFeat:
                    PlayerDetailData.refreshPlayerDetailData();
                    break;
                case ResourceType.PlayerExp:
                case ResourceType.HeroExp:
                    break;
                case ResourceType.Item:
                    BagData.RemoveItem(new ItemData() { itemId = v.Value1, itemCount = v.Value2 }.ToBagItemData());
                    break;
                case ResourceType.Hero:
                    HeroCardData.requestHeroListData();
                    break;
            }
        }

        RaiseEvent(FriendEvent.FriendSendItem.ToString(), new object[0]);
    }
}
