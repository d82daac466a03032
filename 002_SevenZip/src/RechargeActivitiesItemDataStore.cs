/*
 * Recharge activity item rows keyed by giftId, fetched one at a time through the DataManager
 * singleton. A missing store or row gives null.
 */
using UnityEngine;


/// <summary>
/// 充值活动item的静态数据
/// </summary>
public class RechargeActivitiesItemDataStore : BaseDataStore<RechargeActivitiesItemMetadata>
{
	
	protected override string getKey(RechargeActivitiesItemMetadata pMetadata)
	{
		return pMetadata.giftId.ToString();
	}
	
	public static RechargeActivitiesItemMetadata getDataByID(int pItemID)
	{
		RechargeActivitiesItemDataStore store = Singleton<DataManager>.Instance.getDataStore<RechargeActivitiesItemDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pItemID.ToString());
			if(data != null)
			{
				return data as RechargeActivitiesItemMetadata;
			}
		}
		return null;
	}
}
