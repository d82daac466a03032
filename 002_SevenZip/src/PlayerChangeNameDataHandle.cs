/*
 * Applies a rename reply to the current player: the new name, the change count from ChangeName,
 * and the diamond amount passed to UpdatePlayerResource. It then raises PlayerDetailEvent and
 * opens the player info panel.
 */
using UnityEngine;

public class PlayerChangeNameDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
    {
        PlayerChangeNameData mData = PlayerChangeNameData.parsePlayerNameData(pJsonNode);
        PlayerDetailData playerData = PlayerDetailData.getCurrent();
        playerData.playerName = mData.PlayerName;
        PlayerDetailData.getCurrent().nameChangeCount = mData.ChangeName;
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond,mData.Diamond);
        RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
        Singleton <UIWindowManager>.Instance.OpenWindow(WindowID.PlayerInfoPanel);
    }
}
