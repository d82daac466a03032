/// <summary>
/// 运势战常量的静态数据.
/// </summary>
public class ScoreBattleConstDataStore : BaseDataStore<ScoreBattleConstMetadata>
{
	private static ScoreBattleConstMetadata constMeta = null;

	protected override string getKey(ScoreBattleConstMetadata pMetadata)
	{
		return pMetadata.iD.ToString();
	}
	
	public static ScoreBattleConstMetadata getDataByID(int nDonateId)
	{
		// Once anything is cached, every id returns the same record and nDonateId is ignored.
		if(constMeta != null)
		{
			return constMeta;
		}
		ScoreBattleConstDataStore store = Singleton<DataManager>.Instance.getDataStore<ScoreBattleConstDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(nDonateId.ToString());
			if(data != null)
			{
				constMeta = data as ScoreBattleConstMetadata;
			}
		}
		return constMeta;
	}

	public static ScoreBattleConstMetadata getDefault()
	{
		// Row 1 is the default record.
		return getDataByID(1);
	}

}
