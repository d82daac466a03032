/*
 * Stores the reply's _token on the current account player. On a normal login it then loads player
 * details and raises PlayerReadyEnterEvent. After a relogin, which sets isReconnect, it only
 * clears that flag.
 */
using UnityEngine;

public class PlayerTokenDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		Singleton<DataManager>.Instance.accountPlayerData.token = (int)pJsonNode["_token"];
		if(!Singleton<NetworkManager>.Instance.isReconnect)
		{
			PlayerDetailData.refreshPlayerDetailData();
			RaiseEvent(PlayerDataEvent.PlayerReadyEnterEvent.ToString());
		}
		else
		{
			Singleton<NetworkManager>.Instance.isReconnect = false;
		}
	}
}
