/// <summary>
/// 英雄试炼怪物阵容的静态数据
/// </summary>
public class RelicMonsterGroupDataStore : BaseDataStore<RelicMonsterGroupMetadata>
{

	protected override string getKey(RelicMonsterGroupMetadata pMetadata)
	{
		// Keyed by monsterID, and an unknown id gives null.
		return pMetadata.monsterID.ToString();
	}

	public static RelicMonsterGroupMetadata getDataByID(int pMonsterID)
	{
		RelicMonsterGroupDataStore store = Singleton<DataManager>.Instance.getDataStore<RelicMonsterGroupDataStore>();
		if(store != null)
		{
			object data = store.getMetadataWithKey(pMonsterID.ToString());
			if(data != null)
			{
				return data as RelicMonsterGroupMetadata;
			}
		}
		return null;
	}
}
