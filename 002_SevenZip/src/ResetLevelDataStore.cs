/*
 * Reset cost rows keyed by resetNumber. getResetLevelMetadata takes that number, though its
 * parameter is named level, and returns the matching row or null.
 */
using UnityEngine;

/// <summary>
/// 重置等级的静态数据
/// </summary>
public class ResetLevelDataStore : BaseDataStore<ResetLevelMetadata>
{
	
	protected override string getKey(ResetLevelMetadata pMetadata)
	{
		return pMetadata.resetNumber.ToString();
	}

	public static ResetLevelMetadata getResetLevelMetadata(int level)
	{
		ResetLevelDataStore store = Singleton<DataManager>.Instance.getDataStore<ResetLevelDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(level.ToString());
			if(data != null)
			{
				return data as ResetLevelMetadata;
			}
		}
		return null;
	}
}

/// <summary>
/// Each row pairs a resetNumber with its costDiamond.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003030.json")]
[DataBaseClass(typeof(ResetLevelDataStore))]
public class ResetLevelMetadata : BaseMetadata
{
	[DataClassField("resetNumber")]
	public int resetNumber;
	[DataClassField("costDiamond")]
	public int costDiamond;
	public ResetLevelMetadata(){}
}
