/*
 * Copies the new avatar onto the current player's detail data, raises PlayerDetailEvent, then
 * opens the player info panel; the reply itself is not stored.
 */
using UnityEngine;

public class PlayerChangeIconDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		PlayerChangeIconData mData = PlayerChangeIconData.parsePlayerIconData(pJsonNode);
		PlayerDetailData playerData = PlayerDetailData.getCurrent();
		playerData.playerIcon = mData.Avatar;
		RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
		Singleton <UIWindowManager>.Instance.OpenWindow(WindowID.PlayerInfoPanel);
	}
}
