/*
 * Reads constant records keyed by iD through DataManager, and getDefault fetches iD 1.
 */
using UnityEngine;

public class ConstDataStore : BaseDataStore<ConstMetadata> {
  protected override string getKey (ConstMetadata pMetadata) {
    return pMetadata.iD.ToString ();
  }

  /// <summary>
  /// Holds the first record found. Once it is set, getDataByID returns it whatever pID is asked
  /// for. A failed lookup leaves it null, so the next call tries the store again.
  /// </summary>
  private static ConstMetadata constMeta;

  public static ConstMetadata getDataByID (int pID) {
    if (constMeta != null) {
      return constMeta;
    }
    ConstDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<ConstDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (pID.ToString ());
      if (metaData != null) {
        constMeta = metaData as ConstMetadata;
      }
    }
    return constMeta;
  }

  public static ConstMetadata getDefault () {
    return getDataByID (1);
  }
}
