/*
 * Stores the login reply and user id. If the account has no players, it requests player creation;
 * otherwise it goes on with an existing player and requests a token.
 */
using UnityEngine;

public class LoginDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		LoginData mData = LoginData.parseLoginData(pJsonNode);
		Singleton<DataManager>.Instance.setData<LoginData>(mData);
		Singleton<DataManager>.Instance.userId = mData.userID;
		if(mData.accountPlayers.Count == 0)
		{
			// Both branches open the wait dialog; PlayerCreationDataHandler and
			// PlayerTokenDataHandler close it when their replies arrive.
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
			PlayerCreationData.requestPlayerCreationData(GameConfig.Instance.gameChannel,Singleton<DataManager>.Instance.username,Singleton<DataManager>.Instance.serverInfo.serverID);
		}
		else 
		{
			// When the account has several players, only the first one is used.
			Singleton<DataManager>.Instance.accountPlayerData = mData.accountPlayers[0];
			SDKInterface.Instance.enterServer(RoleDetailData.getByAccount());
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
			PlayerDetailData.refreshPlayerToken();
		}
	}
}
