/*
 * Records are keyed by buyChallengeNumber text, so getDataByID treats its pBuffID argument as a
 * purchase count. The result is null when the store or that count is missing.
 */
using UnityEngine;

public class BuyChallengeDataStore : BaseDataStore<BuyChallengeMetadata> {
  protected override string getKey (BuyChallengeMetadata pMetadata) {
    return pMetadata.buyChallengeNumber.ToString ();
  }

  /// <summary>
  /// 根据次数去获取数据
  /// </summary>
  public static BuyChallengeMetadata getDataByID (int pBuffID) {
    BuyChallengeDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BuyChallengeDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (pBuffID.ToString ());
      if (metaData != null) {
        return metaData as BuyChallengeMetadata;
      }
    }
    return null;
  }
}
