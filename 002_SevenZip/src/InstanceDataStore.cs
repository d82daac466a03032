/*
 * Looks up dungeon rows by InstanceType, using raidTypeID as the key.
 */
using UnityEngine;

/// <summary>
/// 副本表配置
/// </summary>
public class InstanceDataStore : BaseDataStore<InstanceMetadata>
{
    #region base reset
    protected override string getKey(InstanceMetadata pMetadata)
    {
        return pMetadata.raidTypeID.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据类型，获取某一副本
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static InstanceMetadata getDataByType(InstanceType type)
    {
        InstanceDataStore vStore = Singleton<DataManager>.Instance.getDataStore<InstanceDataStore>();
        if (vStore != null)
        {
            // The enum is cast to its integer value before ToString, so the key is the number
            // rather than the enum name, matching raidTypeID.
            BaseMetadata vMetadata = vStore.getMetadataWithKey(((int)type).ToString());
            if (vMetadata != null)
            {
                // Null is returned instead when the store or the row for that type is missing.
                return vMetadata as InstanceMetadata;
            }
        }
        return null;
    }
    #endregion
}
