/*
 * Applies a receive-energy response. It stores the parsed data, raises current energy by 2 through
 * a single-attribute update and then raises the get-energy event.
 */
using SimpleJSON;

public class FriendGetEnergyDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendGetEnergyData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        var attr = new PlayerSingleAttributeData();

        attr.AttrType = PlayerAttributeType.CurrentEnergy;
        var d = PlayerDetailData.getCurrent();
        // The chained assignment writes one total to both the cached detail and the attribute, so
        // 10 becomes 12 in each.
        attr.AttrValue = d.energy = d.energy + 2;
        PlayerDetailData.UpdatePlayerSingleData(attr);

        RaiseEvent(FriendEvent.FriendGetEnergy.ToString(), new object[0]);
    }
}
