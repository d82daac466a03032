/*
 * Buff records are keyed by buffID text. getDataByBuffID fetches one from DataManager's store and
 * returns null when the store or the id is missing.
 */
using UnityEngine;

public class BuffDataStore : BaseDataStore<BuffMetadata>
{
	protected override string getKey(BuffMetadata pMetadata)
	{
		return pMetadata.buffID.ToString();
	}

	/// <summary>
	/// 根据ID去获取数据
	/// </summary>
    public static BuffMetadata getDataByBuffID(int pBuffID)
	{
		BuffDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BuffDataStore>();
		if (_dataStore != null)
		{
			object metaData = _dataStore.getMetadataWithKey(pBuffID.ToString());
			if (metaData != null)
			{
				return metaData as BuffMetadata;
			}
		}
		return null;
	}
}
