/*
 * Applies a bulk give-and-receive energy response. It adds energy for the received gifts and
 * updates the friend-list give and receive counters, raising the player-detail event and then the
 * bulk energy event.
 */
using SimpleJSON;

public class FriendAllGiveGetEnergyDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendAllGetGiveData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        var r = data.ReceiveIdList.Count;
        var p = data.PresendIdList.Count;

        var de = PlayerDetailData.getCurrent();
        // Each received id adds 2 energy, so 3 receipts add 6.
        de.energy += r * 2;
        RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString(), new object[0]);

        var info = FriendListInfoData.GetCurrent();
        info.receiveTiliCount += r;
        info.presentTiliCount += p;

        RaiseEvent(FriendEvent.FriendAllGiveGetEnergy.ToString(), new object[0]);
    }
}
