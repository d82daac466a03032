/*
 * Burning crusade records are keyed by crusadeLevelID text. getDataByID turns the id into that key
 * and returns the stored record, or null when the store is absent or no record matches.
 */
using UnityEngine;

public class BurningCrusadeDataStore : BaseDataStore<BurningCrusadeMetadata> {
  protected override string getKey (BurningCrusadeMetadata pMetadata) {
    return pMetadata.crusadeLevelID.ToString ();
  }

  /// <summary>
  /// 通过ID获取燃烧远征
  /// </summary>
  public static BurningCrusadeMetadata getDataByID (int pCrusadeID) {
    BurningCrusadeDataStore _store = Singleton<DataManager>.Instance.getDataStore<BurningCrusadeDataStore> ();

    if (_store != null) {
      object _meta = _store.getMetadataWithKey (pCrusadeID.ToString ());
      if (_meta != null) {
        return _meta as BurningCrusadeMetadata;
      }
    }
    return null;
  }
}
