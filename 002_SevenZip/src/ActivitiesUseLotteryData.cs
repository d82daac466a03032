/*
 * Turns a lottery-draw reply into the drawn ID, the updated lottery activity and the list of
 * earned resources. While parsing, it also writes the new lottery data back into the cached
 * activity list.
 */
using SimpleJSON;
using System.Collections.Generic;

public class ActivitiesUseLotteryData : BaseData
{
	//使用活动抽奖功能
	//注意:此处为解析后真正客服端使用的数据

	public int nLotteryId;

	public ActivityDataBase mActiviityData;

	public List<ResourceData> mEarnList;

	public ActivitiesUseLotteryData()
	{
	}

	//请求活动抽奖
	public static void RequestActivitiesData()
	{
		Singleton<NetworkManager>.Instance.sendData(17002, null);
	}

	//解析抽奖后的活动数据
	//返回值:解析后的活动数据
	public static ActivitiesUseLotteryData parseData(JSONNode pJsonNode)
	{
		ActivitiesUseLotteryData activitiesData = new ActivitiesUseLotteryData();

		activitiesData.mEarnList = new List<ResourceData>();
		activitiesData.nLotteryId = (int)pJsonNode["lotteryId"];

		//活动数据
		JSONNode activityDataNode = pJsonNode["activityData"];
		// Only the Lottery type is handled; any other type is logged, leaves mActiviityData null
		// and leaves the cache untouched.
		RechargeActivitiesType activityType = (RechargeActivitiesType)(int)activityDataNode["activityType"];

		switch (activityType)
		{
			case RechargeActivitiesType.Lottery:
				activitiesData.mActiviityData = ActivityLotteryData.parseData(activityDataNode);
				// This is a side effect of parsing: it replaces the cached entry under the Lottery
				// key, and it only takes effect if that key already exists.
				ActivitiesInfoData.UpdateActiviesData((int)RechargeActivitiesType.Lottery, activitiesData.mActiviityData);
				break;
			default:
				UnityEngine.Debug.LogError("invalid activity type : " + activityType);
				break;
		}

		JSONArray earnList = pJsonNode["earnResourceList"].AsArray;
		foreach (JSONNode resJson in earnList)
		{
			ResourceData res = ResourceData.ParseJson(resJson);
			activitiesData.mEarnList.Add(res);
		}

		return activitiesData;
	}

}
