/*
 * Maps a defeat count to its record, keyed by failNum text, through DataManager.
 */
using UnityEngine;

public class FallNumDataStore : BaseDataStore<FallNumMetadata> {
  protected override string getKey (FallNumMetadata pMetadata) {
    return pMetadata.failNum.ToString ();
  }

  /// <summary>
  /// 根据战败数得到相应的数据信息
  /// </summary>
  /// <param name="pFallNum">战败数</param>
  /// <returns>The data.</returns>
  public static FallNumMetadata getData (int pFallNum) {
    // The count is clamped to 0..10 before the lookup: 15 reads the row for 10, and -2 reads the
    // row for 0.
    int _num = Mathf.Clamp (pFallNum, 0, 10);
    FallNumDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<FallNumDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (_num.ToString ());
      if (metaData != null) {
        return metaData as FallNumMetadata;
      }
    }
    return null;
  }
}
