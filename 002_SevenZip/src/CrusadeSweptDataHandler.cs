/*
 * Applies a crusade sweep: it closes the wait dialog, stores the reply, shows its rewards
 * converted to ResourceData, requests fresh check data, refreshes four player attributes and
 * raises CrusadeSwept.
 */
using System.Collections.Generic;
using SimpleJSON;

public class CrusadeSweptDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		CrusadeSweptData pCrusadeSweptData = CrusadeSweptData.parseCrusadeSweptData(pJsonNode);
		DataManager.Instance.setData<CrusadeSweptData>(pCrusadeSweptData);
		
		UIWindowManager.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ResourceData, pCrusadeSweptData.changeToRewards()); 

		CrusadeCheckData.requestCrusadeCheckData();

		// Experience, level, gold and diamond are refreshed together in one updatePlayerResources
		// call rather than one call each.
		List<PlayerAttributeType> playerChangeResource = new List<PlayerAttributeType>();
		playerChangeResource.Add(PlayerAttributeType.Experience);
		playerChangeResource.Add(PlayerAttributeType.Level);
		playerChangeResource.Add(PlayerAttributeType.Gold);
		playerChangeResource.Add(PlayerAttributeType.Diamond);
		ResourceData.updatePlayerResources(playerChangeResource);

		RaiseEvent(CrusadeEvent.CrusadeSwept.ToString());
	}
}
