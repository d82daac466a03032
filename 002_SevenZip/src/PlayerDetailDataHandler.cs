/*
 * Parses the player detail reply and hands it straight to updatePlayerDetailData without storing
 * it separately.
 */
using UnityEngine;

public class PlayerDetailDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		PlayerDetailData.updatePlayerDetailData(PlayerDetailData.parsePlayerDetailData(pJsonNode));
	}
}
