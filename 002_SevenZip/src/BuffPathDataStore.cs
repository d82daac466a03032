/*
 * Buff path records are keyed by buffPathID text. getDataByID looks the id up in DataManager's
 * store and returns null if the store or the record is missing.
 */
using UnityEngine;

public class BuffPathDataStore : BaseDataStore<BuffPathMetadata>
{
	protected override string getKey(BuffPathMetadata pMetadata)
	{
		return pMetadata.buffPathID.ToString();
	}

	/// <summary>
	/// 根据ID获取数据
	/// </summary>
    public static BuffPathMetadata getDataByID(int pPathID)
	{
		BuffPathDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BuffPathDataStore>();
		if (_dataStore != null)
		{
			object metaData = _dataStore.getMetadataWithKey(pPathID.ToString());
			if (metaData != null)
			{
				return metaData as BuffPathMetadata;
			}
		}
		return null;
	}
}
