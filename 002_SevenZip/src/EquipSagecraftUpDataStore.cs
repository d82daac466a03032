/*
 * Stores sagecraft upgrade rows keyed by colour and level, each holding a cumulative sagecraftEXP,
 * and derives level progress from them. A colour's top level equals the colour number, and
 * per-level costs are differences of neighbouring rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipSagecraftUpDataStore : BaseDataStore<EquipSagecraftUpMetadata> {
  protected override string getKey (EquipSagecraftUpMetadata pMetadata) {
    // The key is plain string concatenation: colour 2 and level 1 give "21". getData builds its
    // keys the same way.
    return pMetadata.equipColour + pMetadata.sagecraftLevel.ToString ();
  }

  /// <summary>
  /// 获取对应信息
  /// </summary>
  public static EquipSagecraftUpMetadata getData (int tEquipColor, int sagecraftUpLevel) {
    EquipSagecraftUpDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<EquipSagecraftUpDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (tEquipColor + sagecraftUpLevel.ToString ());
      if (metaData != null) {
        return metaData as EquipSagecraftUpMetadata;
      }
    }
    return null;
  }

  /// <summary>
  /// 获取满级的圣痕经验
  /// </summary>
  public static int getMaxSagecraftExpByEquipColor (int tEquipColor) {
    return getData (tEquipColor, tEquipColor).sagecraftEXP;
  }


  /// <summary>
  /// 根据总经验值去计算当前的圣痕等级以及距离下一级需要的经验
  /// </summary>
  public static int getCurrentLevelLeftExp (int tEquipColor, int tAllExp, out int currentLevel) {
    EquipSagecraftUpDataStore _ds = Singleton<DataManager>.Instance.getDataStore<EquipSagecraftUpDataStore> ();
    List<EquipSagecraftUpMetadata> _allMeta = _ds.getAll ();
    // At or past the top row's total, the level is reported as one above the top and no progress
    // is left.
    if (tAllExp >= getMaxSagecraftExpByEquipColor (tEquipColor)) {
      currentLevel = tEquipColor + 1;
      return 0;
    } else {
      currentLevel = 0;
      int lessExp = 0;
      // The first row in store order for this colour whose total exceeds tAllExp is taken, so rows
      // must be stored by ascending level. With totals 100, 300 and 600 and tAllExp 150, level 1
      // is found, lessExp is 150, and 200 - 150 = 50 is returned: the experience gained inside
      // level 1.
      foreach (var meta in _allMeta) {
        if (meta.equipColour == tEquipColor && tAllExp < meta.sagecraftEXP) {
          lessExp = meta.sagecraftEXP - tAllExp;
          currentLevel = meta.sagecraftLevel;
          return (getLevelNeedSagecraftExp (tEquipColor, currentLevel) - lessExp);
        }
      }
      return -1;
    }
  }

  /// <summary>
  /// 获取当前等级升到下一级需要的经验
  /// </summary>
  public static int getLevelNeedSagecraftExp (int tEquipColor, int tLevel) {
    if (tLevel > tEquipColor) {
      return -1;
    }
    if (tLevel == 0) {
      return getData (tEquipColor, tLevel).sagecraftEXP;
    } else {
      // Neighbouring totals are subtracted: with 100 and 300 at levels 0 and 1, level 1 needs 200.
      return (getData (tEquipColor, tLevel).sagecraftEXP - getData (tEquipColor, tLevel - 1).sagecraftEXP);
    }
  }
}
