/*
 * Handles a comment reply. It stores the parsed CommentData in DataManager. When the reply carries
 * a positive diamond amount, it credits those diamonds, shows them in the reward dialog, refreshes
 * player details and raises a task-change event.
 */
using System.Collections.Generic;

public class CommentDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		CommentData commentData = CommentData.parseCommentData(pJsonNode);
		Singleton<DataManager>.Instance.setData<CommentData>(commentData);
		// A zero or negative diamond value skips every reward step; only the data is stored.
		if(commentData.diamond > 0){
			List<ResourceData> resourceList = new List<ResourceData>();
			ResourceData data = new ResourceData();
			data.Type = ResourceType.Diamond;
			data.Value1 = commentData.diamond ;
			resourceList.Add(data);
			ResourceData.updateResourceData(resourceList);
			Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ResourceData, resourceList);
			PlayerDetailData.refreshPlayerDetailData();
			RaiseEvent(TaskEvent.TaskChange.ToString());
		}
	}
}
