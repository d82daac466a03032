/*
 * Dialogue records are keyed by dialogueID text. getDataByID looks the dialogue id up in
 * DataManager's store and returns null when nothing matches.
 */
using UnityEngine;

public class ConversionDataStore : BaseDataStore<ConversionMetadata>
{
	protected override string getKey(ConversionMetadata pMetadata)
	{
		return pMetadata.dialogueID.ToString();
	}

	public static ConversionMetadata getDataByID(int dlgID)
	{
		ConversionDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<ConversionDataStore>();
		if (_dataStore != null)
		{
			object metaData = _dataStore.getMetadataWithKey(dlgID.ToString());
			if (metaData != null)
			{
				return metaData as ConversionMetadata;
			}
		}
		return null;
	}
}
