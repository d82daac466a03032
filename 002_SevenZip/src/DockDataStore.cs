/*
 * Dock records are keyed by dockID text. getDataByID returns the matching record from
 * DataManager's store, or null.
 */
using UnityEngine;

public class DockDataStore : BaseDataStore<DockMetadata>
{
	protected override string getKey(DockMetadata pMetadata)
	{
		return pMetadata.dockID.ToString();
	}

	public static DockMetadata getDataByID(int pDockId)
	{
		DockDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<DockDataStore>();
		if (_dataStore != null)
		{
			object metaData = _dataStore.getMetadataWithKey(pDockId.ToString());
			if (metaData != null)
			{
				return metaData as DockMetadata;
			}
		}
		return null;
	}
}
