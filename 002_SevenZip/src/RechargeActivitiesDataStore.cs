/*
 * Recharge activity rows keyed by activitiesId, with a lookup by ID and a search that turns an
 * activity type into the ID of the first activity sharing its giftType. Each metadata field reads
 * the JSON key named in its DataClassField attribute. DataBaseClass pairs the row type with this
 * store.
 */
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
		// The first match in getAll order wins, so when several rows share a giftType the later
		// ones are never returned.
		foreach(RechargeActivitiesMetadata metaData in allActivityData)
		{
			if(metaData.giftType == (int)pType)
			{
				return metaData.activitiesId;
			}
		}

		// -1 means no row carries that type, and callers should test for it before calling
		// getDataByID.
		return -1;
	}
}

[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007676.json")]
[DataBaseClass(typeof(RechargeActivitiesDataStore))]
public class RechargeActivitiesMetadata : BaseMetadata
{
	[DataClassField("activitiesId")]
	public int activitiesId;
	[DataClassField("activitiesName")]
	public string activitiesName;
	/// <summary>
	/// giftType holds the integer value of a RechargeActivitiesType, which getActivityID compares
	/// against.
	/// </summary>
	[DataClassField("giftType")]
	public int giftType;
	[DataClassField("activitiesState")]
	public int activitiesState;
	[DataClassField("heroId")]
	public int heroId;
	[DataClassField("activitiesContent")]
	public int[] activitiesContent;
	[DataClassField("activitiesDuration")]
	public int activitiesDuration;
	[DataClassField("cycleTime")]
	public int cycleTime;
	[DataClassField("avatarIndex")]
	public int avatarIndex;
	[DataClassField("sortIndex")]
	public int sortIndex;
	[DataClassField("activitiesNameID")]
	public int activitiesNameID;
	public RechargeActivitiesMetadata(){}
}
