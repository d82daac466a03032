/*
 * Keys fight-support records by their chapterID text, so getDataByFightID finds a record only when
 * the fight id passed equals some chapterID. A missing store or key gives null.
 */
using UnityEngine;

public class BattleAidDataStore : BaseDataStore<BattleAidMetadata> {
  protected override string getKey (BattleAidMetadata pMetadata) {
    return pMetadata.chapterID.ToString ();
  }

  /// <summary>
  /// 根据战斗ID去获取战斗支援数据
  /// </summary>
  public static BattleAidMetadata getDataByFightID (int pFightID) {
    BattleAidDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BattleAidDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (pFightID.ToString ());
      if (metaData != null) {
        return metaData as BattleAidMetadata;
      }
    }
    return null;
  }
}
