/*
 * Equipment schemes are keyed by equipmentID. getData fetches one through DataManager, and
 * getEquipmentIDByPos reads one of its six slot fields.
 */
using UnityEngine;

public class EquipSchemeDataStore : BaseDataStore<EquipSchemeMetadata> {
  protected override string getKey (EquipSchemeMetadata pMetadata) {
    return pMetadata.equipmentID.ToString ();
  }

  //  根据id获取方案
  public static EquipSchemeMetadata getData (int schemeId) {
    EquipSchemeDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<EquipSchemeDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (schemeId.ToString ());
      if (metaData != null) {
        return metaData as EquipSchemeMetadata;
      }
    }
    return null;
  }

  public static int getEquipmentIDByPos (EquipSchemeMetadata pMeta, int pPosition) {
    // Positions run from 1 to 6, so position 3 returns equipment3ID, and any other value yields
    // -1. pMeta is dereferenced, so it must not be null.
    if (pPosition == 1) {
      return pMeta.equipment1ID;
    } else if (pPosition == 2) {
      return pMeta.equipment2ID;
    } else if (pPosition == 3) {
      return pMeta.equipment3ID;
    } else if (pPosition == 4) {
      return pMeta.equipment4ID;
    } else if (pPosition == 5) {
      return pMeta.equipment5ID;
    } else if (pPosition == 6) {
      return pMeta.equipment6ID;
    } else {
      return -1;
    }
  }
}
