/*
 * Fight records are keyed by chapterID text. getFightMetadataWithId converts the id to that key
 * and returns the matching record from DataManager's store, or null when the store or key is
 * missing.
 */
using UnityEngine;

public class BattleFightDataStore : BaseDataStore<BattleFightMetadata> {
  protected override string getKey (BattleFightMetadata pMetadata) {
    return pMetadata.chapterID.ToString ();
  }

  /// <summary>
  /// 根据id获取数据
  /// </summary>
  public static BattleFightMetadata getFightMetadataWithId (int id) {
    BattleFightDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BattleFightDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (id.ToString ());
      if (metaData != null) {
        return metaData as BattleFightMetadata;
      }
    }
    return null;
  }
}
