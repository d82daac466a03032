using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 充值活动的静态数据
/// </summary>
public class RechargeActivitiesDataStore : BaseDataStore<RechargeActivitiesMetadata>
{
	
	protected override string getKey(RechargeActivitiesMetadata pMetadata)
	{
		return pMetadata.activitiesId.ToString();
	}
	
	public static RechargeActivitiesMetadata getDataByID(int pActivityID)
	{
		RechargeActivitiesDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeActivitiesDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pActivityID.ToString());
			if(data != null)
			{
				return data as RechargeActivitiesMetadata;
			}
		}
		return null;
	}

	/// <summary>
	/// 根据类型，获取活动id
	/// </summary>
	/// <param name="pType">充值活动类型</param>
	/// <returns></returns>
	public static int getActivityID(RechargeActivitiesType pType)
	{
		RechargeActivitiesDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeActivitiesDataStore>();

		List<RechargeActivitiesMetadata> allActivityData = store.getAll();
		// Returns the first activity whose giftType matches the type, or -1 if none does.
		foreach(RechargeActivitiesMetadata metaData in allActivityData)
		{
			if(metaData.giftType == (int)pType)
			{
				return metaData.activitiesId;
			}
		}

		return -1;
	}
}
