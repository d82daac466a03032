using System.Collections.Generic;

/// <summary>
/// Handles the reward for clearing the endless tower (cmd 13004): applies the earned resources and
/// announces it.
/// </summary>
public class InfiniteRoadFinalRewardDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		List<ResourceData> tRewards = new List<ResourceData>();
		foreach (SimpleJSON.JSONNode node in pJsonNode["earnResourceList"].AsArray)
		{
			tRewards.Add(ResourceData.ParseJson(node));
		}
		ResourceData.updateResourceData(tRewards);
		RaiseEvent(InfiniteRoadEvent.InfiniteRoadFinalReward.ToString());
	}
}
