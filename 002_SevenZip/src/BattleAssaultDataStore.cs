/*
 * Keys assault records by chapterID text, and getData looks a chapter up in the store DataManager
 * holds. It returns null if the store is absent, the key is unknown or the record is of another
 * type.
 */
using UnityEngine;

public class BattleAssaultDataStore : BaseDataStore<BattleAssaultMetadata> {
  protected override string getKey (BattleAssaultMetadata pMetadata) {
    return pMetadata.chapterID.ToString ();
  }

  /// <summary>
  /// 根据章节id获取对应的精英关卡的废墟数据
  /// </summary>
  public static BattleAssaultMetadata getData (int pChapterID) {
    BattleAssaultDataStore _ds = Singleton<DataManager>.Instance.getDataStore<BattleAssaultDataStore> ();
    if (_ds != null) {
      object _meta = _ds.getMetadataWithKey (pChapterID.ToString ());
      if (_meta != null) {
        return _meta as BattleAssaultMetadata;
      }
    }
    return null;
  }
}
