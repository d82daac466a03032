/*
 * Reads endless-road wave rows keyed by strikeNumber and totals the gold in their sweep costs over
 * a run of waves.
 */
using UnityEngine;

/// <summary>
/// 无尽之路
/// </summary>
public class InfiniteRoadWaveDataStore : BaseDataStore<InfiniteRoadWaveMetadata>
{
    #region base reset
    
    protected override string getKey(InfiniteRoadWaveMetadata pMetadata)
    {
        // strikeNumber is the key, so getDataByWaveNumber takes a wave number.
        return pMetadata.strikeNumber.ToString();
    }
    #endregion

    #region static
    /// <summary>
    /// 根据ＩＤ，获取某一数据
    /// </summary>
    /// <param name="pWaveNumber"></param>
    /// <returns></returns>
    public static InfiniteRoadWaveMetadata getDataByWaveNumber(int pWaveNumber)
    {
        InfiniteRoadWaveDataStore vStore = Singleton<DataManager>.Instance.getDataStore<InfiniteRoadWaveDataStore>();
        if (vStore != null)
        {
            BaseMetadata vMetadata = vStore.getMetadataWithKey(pWaveNumber.ToString());
            if (vMetadata != null)
            {
                return vMetadata as InfiniteRoadWaveMetadata;
            }
        }
        return null;
    }
    /// <summary>
    /// 得到扫荡的金币
    /// </summary>
    /// <param name="pCurrentWave"></param>
    /// <param name="pTotalWave"></param>
    /// <returns></returns>
    public static int getSweepCoinNumber(int pCurrentWave, int pTotalWave = 5)
    {
        int vResult = 0;
        // Covers pTotalWave waves starting at pCurrentWave. Current wave 3 with the default 5 sums
        // waves 3 to 7.
        for (int i = pCurrentWave; i < (pCurrentWave + pTotalWave); i++)
        {
            InfiniteRoadWaveMetadata vMeta = getDataByWaveNumber(i);
            // Waves with no row add nothing to the total.
            if (vMeta != null)
            {
                foreach (string vCost in vMeta.sweepCost)
                {
                    ResourceData vResource = ResourceData.FromString(vCost);
                    // Each cost string is parsed by ResourceData.FromString, and only entries of
                    // type Gold are added. Other resource types are skipped.
                    if (vResource.Type == ResourceType.Gold)
                    {
                        vResult += vResource.Value1;
                    }
                }
            }
        }
        return vResult;
    }
    #endregion
}
