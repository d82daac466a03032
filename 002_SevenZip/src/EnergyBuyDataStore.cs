/*
 * Records are keyed by energyBuy text, so getEnergyBuyMetadata uses the purchase count as the key.
 * It returns null when the store or that count is missing.
 */
using UnityEngine;

public class EnergyBuyDataStore : BaseDataStore<EnergyBuyMetadata> {
  protected override string getKey (EnergyBuyMetadata pMetadata) {
    return pMetadata.energyBuy.ToString ();
  }

  /// <summary>
  /// 根据购买次数获取数据
  /// </summary>
  public static EnergyBuyMetadata getEnergyBuyMetadata (int times) {
    EnergyBuyDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<EnergyBuyDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (times.ToString ());
      if (metaData != null) {
        return metaData as EnergyBuyMetadata;
      }
    }
    return null;
  }
}
