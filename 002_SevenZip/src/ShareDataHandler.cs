/*
 * Handles a share reply. It stores ShareData and, when the reply grants positive energy, credits
 * that energy, shows it in the reward dialog, marks the player as having shared and raises a
 * task-change event.
 */
using System.Collections.Generic;

public class ShareDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		ShareData data = ShareData.parseShareData(pJsonNode);
		Singleton<DataManager>.Instance.setData<ShareData>(data);
		if(data.energy > 0){
			List<ResourceData> resourceList = new List<ResourceData>();
			ResourceData data1 = new ResourceData();
			data1.Type = ResourceType.Energy;
			data1.Value1 = data.energy;
			resourceList.Add(data1);
			ResourceData.updateResourceData(resourceList);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ResourceData, resourceList);
			
			// The result panel's share effect reads hasShared and stays hidden once it is true.
			PlayerDetailData player = PlayerDetailData.getCurrent();
			player.hasShared = true;
			PlayerDetailData.updatePlayerDetailData(player);
			RaiseEvent(TaskEvent.TaskChange.ToString());
		}
	}
}
