/*
 * Show records are keyed by iD. getShowData fetches one through DataManager and gives null for an
 * unknown id. getDefault always asks for the record whose iD is 1.
 */
using UnityEngine;

public class BattleInfiniteShowDataStore : BaseDataStore<BattleInfiniteShowMetadata> {
  protected override string getKey (BattleInfiniteShowMetadata pMetadata) {
    return pMetadata.iD.ToString ();
  }

  public static BattleInfiniteShowMetadata getShowData (int id) {
    BattleInfiniteShowDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BattleInfiniteShowDataStore> ();
    object metaData = _dataStore.getMetadataWithKey (id.ToString ());
    if (metaData != null) {
      return metaData as BattleInfiniteShowMetadata;
    }
    return null;
  }

  public static BattleInfiniteShowMetadata getDefault () {
    return getShowData (1);
  }
}
