/*
 * Daily sign-in rows keyed by monthDiff. getSignMetaData fetches a row, and getRewardList parses
 * its rewardList strings into TaskReward objects. Each entry is split on '_' and the part count
 * decides whether it carries an ID.
 */
using System.Collections.Generic;

/// <summary>
/// 签到静态数据
/// </summary>
public class SignDataStore : BaseDataStore<SignMetadata>
{
	protected override string getKey(SignMetadata pMetadata)
	{
		return pMetadata.monthDiff.ToString();
	}

	public static List<TaskReward> getRewardList(SignMetadata pMeta)
	{
		List<TaskReward> result = new List<TaskReward>();
		foreach(string rewardStr in pMeta.rewardList)
		{
			// "3_100" yields type 3 and value 100, while "5_20001_2" yields type 5, Id 20001 and
			// value 2.
			string[] strs = rewardStr.Split(new char[]{'_'});
			TaskReward reward = new TaskReward();
			int sType = 0;
			// TryParse writes 0 when a part is not a number, so a bad type part becomes resource
			// type 0.
			int.TryParse(strs[0], out sType);
			reward.SourceType = (ResourceType)sType;
			// Entries with one part, or with four or more, keep Id and Value as a new TaskReward
			// holds them, and are still added.
			if(strs.Length == 2)
			{
				int.TryParse(strs[1], out reward.Value);
			}else if(strs.Length == 3)
			{
				int.TryParse(strs[1], out reward.Id);
				int.TryParse(strs[2], out reward.Value);
			}
			result.Add(reward);
		}
		return result;
	}

	/// <summary>
	/// Returns null when the store is missing or no row has that monthDiff.
	/// </summary>
	public static SignMetadata getSignMetaData(int monthDiff)
	{
		SignDataStore store = Singleton<DataManager>.Instance.getDataStore<SignDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(monthDiff.ToString());
			if(data != null)
			{
				return data as SignMetadata;
			}
		}
		return null;
	}
	
}

[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data004141.json")]
[DataBaseClass(typeof(SignDataStore))]
public class SignMetadata : BaseMetadata
{
	[DataClassField("monthDiff")]
	public int monthDiff;
	[DataClassField("rewardList")]
	public string[] rewardList;
	[DataClassField("maxDays")]
	public int maxDays;
	public SignMetadata(){}
}
