/*
 * After base handling, stores the parsed give-energy response and raises the give-energy event;
 * player totals are not changed here.
 */
using SimpleJSON;

public class FriendGiveEnergyDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
		
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendGiveEnergyData.ParseFriendGiveData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(FriendEvent.FriendGiveEnergy.ToString(), new object[0]);
    }
}
