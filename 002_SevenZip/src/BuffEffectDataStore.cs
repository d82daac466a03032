using UnityEngine;

/// <summary>
/// Buff effect records are keyed by buffEffectID text. getDataByBuffEffectID converts the id to
/// that key and returns the stored record, or null when the store or the key is absent.
/// </summary>
public class BuffEffectDataStore : BaseDataStore<BuffEffectMetadata>
{
	protected override string getKey(BuffEffectMetadata pMetadata)
	{
		return pMetadata.buffEffectID.ToString();
	}

	/// <summary>
	/// 根据ID去获取数据
	/// </summary>
	public static BuffEffectMetadata getDataByBuffEffectID(int pBuffEffectID)
	{
		BuffEffectDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BuffEffectDataStore>();
		if (_dataStore != null)
		{
			object metaData = _dataStore.getMetadataWithKey(pBuffEffectID.ToString());
			if (metaData != null)
			{
				return metaData as BuffEffectMetadata;
			}
		}
		return null;
	}
}
