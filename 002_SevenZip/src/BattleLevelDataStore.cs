/*
 * Keeps level records keyed by levelID and classifies a level by its setMap. setMap is tested
 * first against the resource instance's mapIDs, then against the equipment instance's, and
 * otherwise by parity.
 */
using UnityEngine;

public class BattleLevelDataStore : BaseDataStore<BattleLevelMetadata>
{
    protected override string getKey(BattleLevelMetadata pMetadata)
    {
        return pMetadata.levelID.ToString();
    }

    //根据ID获取
    public static BattleLevelMetadata getLevelMetadataWithId(int id)
    {
        BattleLevelDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BattleLevelDataStore>();
        if (_dataStore != null)
        {
            object metaData = _dataStore.getMetadataWithKey(id.ToString());
            if (metaData != null)
            {
                return metaData as BattleLevelMetadata;
            }
        }
        return null;
    }

    //  获取当前关卡属于哪一种类型的关卡
    public static LevelType getLevelTypeWithId(int id)
    {
        BattleLevelMetadata _meta = getLevelMetadataWithId(id);
        // An unknown level id yields LevelTypeNone before any instance data is read.
        if (_meta == null) return LevelType.LevelTypeNone;

        //  判断是不是特殊关卡
        InstanceMetadata _metaRes = InstanceDataStore.getDataByType(InstanceType.InstanceTypeRes);
        // Resource is tested before equipment, so a map listed in both instances counts as a
        // resource level.
        for (int i = 0; i < _metaRes.mapIDs.Length; ++i)
        {
            if (_metaRes.mapIDs[i] == _meta.setMap)
            {
                return LevelType.LevelTypeResource;
            }
        }
        //  判断是不是特殊关卡
        _metaRes = InstanceDataStore.getDataByType(InstanceType.InstanceTypeEuip);
        for (int i = 0; i < _metaRes.mapIDs.Length; ++i)
        {
            if (_metaRes.mapIDs[i] == _meta.setMap)
            {
                return LevelType.LevelTypeEquip;
            }
        }

        // In C# -3 % 2 is -1, so only positive odd maps are normal: setMap 7 gives normal, while 8
        // or -3 gives elite.
        if (_meta.setMap % 2 == 1)
        {
            return LevelType.LevelTypeNormal;
        }
        else
        {
            return LevelType.LevelTypeElite;
        }
    }

}
