/*
 * Closes the wait dialog and adds the created player to the LoginData stored at login. It selects
 * the first account player, reports role creation to the SDK and requests a player token.
 */
using UnityEngine;

public class PlayerCreationDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		Singleton <UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		LoginData loginData = Singleton<DataManager>.Instance.getData<LoginData>();
		loginData.UpdatePlayer(pJsonNode);

		Singleton<DataManager>.Instance.accountPlayerData = loginData.accountPlayers[0];
		SDKInterface.Instance.creatRole(RoleDetailData.getByAccount());
		PlayerDetailData.refreshPlayerToken();
	}
}
