/*
 * Sets isReconnect before requesting a token, so PlayerTokenDataHandler only clears the flag
 * instead of reloading player details.
 */
using UnityEngine;

public class ReloginDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<NetworkManager>.Instance.isReconnect = true;
		PlayerDetailData.refreshPlayerToken();
	}
}
