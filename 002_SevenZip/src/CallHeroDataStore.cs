/*
 * Call records are keyed by heroColour text. getCallHeroMetadata converts the colour to that key
 * and returns the stored record, or null if the store or the colour has none.
 */
using UnityEngine;

public class CallHeroDataStore : BaseDataStore<CallHeroMetadata> {
  protected override string getKey (CallHeroMetadata pMetadata) {
    return pMetadata.heroColour.ToString ();
  }

  /// <summary>
  /// 根据heroColour获取数据
  /// </summary>
  public static CallHeroMetadata getCallHeroMetadata (int color) {
    CallHeroDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<CallHeroDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (color.ToString ());
      if (metaData != null) {
        return metaData as CallHeroMetadata;
      }
    }
    return null;
  }
}
