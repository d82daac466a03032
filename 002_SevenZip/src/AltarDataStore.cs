/*
 * Looks up altar records by altarID: getAltarMetadata turns the id into the text key and asks the
 * DataManager's store for it. It returns null when the store or the key is missing.
 */
using UnityEngine;

public class AltarDataStore : BaseDataStore<AltarMetadata> {
  protected override string getKey (AltarMetadata pMetadata) {
    return pMetadata.altarID.ToString ();
  }

  /// <summary>
  /// 获取祭坛数据
  /// </summary>
  public static AltarMetadata getAltarMetadata (int tAltarId) {
    AltarDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<AltarDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (tAltarId.ToString ());
      if (metaData != null) {
        return metaData as AltarMetadata;
      }
    }
    return null;
  }
}
