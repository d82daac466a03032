/*
 * Battle show records are keyed by iD text and fetched through DataManager's store. An unknown id
 * returns null, and getDefault is simply the record with iD 1.
 */
using UnityEngine;

public class BattleShowDataStore : BaseDataStore<BattleShowMetadata> {
  protected override string getKey (BattleShowMetadata pMetadata) {
    return pMetadata.iD.ToString ();
  }

  public static BattleShowMetadata getShowData (int id) {
    BattleShowDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BattleShowDataStore> ();
    object metaData = _dataStore.getMetadataWithKey (id.ToString ());
    if (metaData != null) {
      return metaData as BattleShowMetadata;
    }
    return null;
  }

  public static BattleShowMetadata getDefault () {
    return getShowData (1);
  }
}
