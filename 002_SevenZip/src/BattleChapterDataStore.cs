/*
 * Holds chapter records keyed by mapId and reads dataList as pairs: each chapter index owns an
 * even slot for the normal chapter and the next odd slot for the elite one. The index helpers
 * convert between chapter index and slot, while getChapterMetadata looks a chapter up by mapId
 * instead.
 */
using UnityEngine;

public class BattleChapterDataStore : BaseDataStore<BattleChapterMetadata> {
  protected override string getKey (BattleChapterMetadata pMetadata) {
    return pMetadata.mapId.ToString ();
  }

  //  章节总长度
  public int ChapterSize {
    get {
      // Integer division counts whole pairs only: 7 records give 3.
      return dataList.Count / 2;
    }
  }

  //  获取普通章节
  public BattleChapterMetadata GetNomalChapterWithIndex (int index) {
    // Index 2 reads slot 4; a negative index fails the bounds check and returns null.
    int _i = index * 2;
    if (_i < dataList.Count && _i >= 0) {
      return dataList [_i];
    }
    return null;
  }

  //  获取精英章节
  public BattleChapterMetadata GetBossChapterWithIndex (int index) {
    // Index 2 reads slot 5, the elite partner of slot 4.
    int _i = index * 2 + 1;
    if (_i < dataList.Count && _i >= 0) {
      return dataList [_i];
    }
    return null;
  }

  //  获取章节数据
  public BattleChapterMetadata GetChapterMetadataWithIndex (int index, bool isBoss = false) {
    if (isBoss) {
      return GetBossChapterWithIndex (index);
    } else {
      return GetNomalChapterWithIndex (index);
    }
  }

  //  获取关卡号
  public int GetIndexWithChapterId (int chapterId) {
    for (int i = 0; i < dataList.Count; i++) {
      if (dataList [i].mapId == chapterId) {
        // Both slots of a pair map back to one index: slots 4 and 5 both give 2.
        return i / 2;
      }
    }
    return -1;
  }

  //  通过对象，获取位置
  public int IndexAtObject (BattleChapterMetadata obj) {
    if (obj == null) {
      return -1;
    }
    if (dataList == null) {
      return -1;
    }
    // This is the raw slot, not the chapter index, or -1 when obj is not in the list.
    return dataList.IndexOf (obj);
  }

  /// <summary>
  /// 通过id获取章节
  /// </summary>
  public static BattleChapterMetadata getChapterMetadata (int id) {
    BattleChapterDataStore _dataStore = Singleton<DataManager>.Instance.getDataStore<BattleChapterDataStore> ();
    if (_dataStore != null) {
      object metaData = _dataStore.getMetadataWithKey (id.ToString ());
      if (metaData != null) {
        return metaData as BattleChapterMetadata;
      }
    }
    return null;
  }
}
