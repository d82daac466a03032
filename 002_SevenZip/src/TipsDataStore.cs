/// <summary>
/// Indexes tips by their iD string and offers a lookup by ID, returning null if absent, plus a
/// random pick over all tips.
/// </summary>
public class TipsDataStore : BaseDataStore<TipsMetadata> {
	public TipsDataStore ()
	{
	}
	
	protected override string getKey (TipsMetadata pMetadata)
	{
		return pMetadata.iD.ToString ();
	}

	public static TipsMetadata getTipMetadata(int Id)
	{
		TipsDataStore store = Singleton<DataManager>.Instance.getDataStore<TipsDataStore>();
		if(store != null)
		{
			object meta = store.getMetadataWithKey(Id.ToString());
			if(meta != null)
			{
				return meta as TipsMetadata;
			}
		}
		return null;
	}

	public static TipsMetadata getRandomTip()
	{
		TipsDataStore store = Singleton<DataManager>.Instance.getDataStore<TipsDataStore>();
		System.Collections.Generic.List<TipsMetadata> metaList = store.getAll ();

		// The integer Range excludes its upper bound, so the index covers 0 to Count - 1.
		return metaList[UnityEngine.Random.Range(0, metaList.Count)];
	}
}
