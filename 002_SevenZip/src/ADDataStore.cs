/*
 * Serves the advert table held by DataManager, with records keyed by advertID text. Static helpers
 * fetch one advert by id, list the shown adverts (ifShow equal to 1) sorted by advertSort, or keep
 * only the textures whose name some shown advert uses as advertPicture. The getAll override drops
 * the first loaded record, and getAllBySort goes through that override. getAllAD and
 * getAllADPicture read the base list and so still see the first record.
 */
using System.Collections.Generic;
using UnityEngine;

public class ADDataStore : BaseDataStore<ADMetadata> {
  protected override string getKey (ADMetadata pMetadata) {
    return pMetadata.advertID.ToString ();
  }

  public override List<ADMetadata> getAll () {
    // The base list is copied before RemoveAt(0), so the stored records stay untouched; an empty
    // base list makes RemoveAt throw.
    List<ADMetadata> _all = new List<ADMetadata> (base.getAll ());
    _all.RemoveAt (0);
    return _all;
  }

  /// <summary>
  /// 获取所有AD 
  /// </summary>
  public List<ADMetadata> getAllAD () {
    List<ADMetadata> _temps = base.getAll ().FindAll ((obj) => {
      return obj.ifShow == 1;
    });

    return _temps;
  }


  /// <summary>
  /// 通过ID获取AD
  /// </summary>
  public static ADMetadata getDataByID (int pCrusadeID) {
    ADDataStore _store = Singleton<DataManager>.Instance.getDataStore<ADDataStore> ();

    if (_store != null) {
      object _meta = _store.getMetadataWithKey (pCrusadeID.ToString ());
      if (_meta != null) {
        return _meta as ADMetadata;
      }
    }
    return null;
  }


  /// <summary>
  /// 通过排序获取AD
  /// </summary>
  public static List<ADMetadata> getAllBySort () {
    List<ADMetadata> _all = new List<ADMetadata> ();
    ADDataStore _store = Singleton<DataManager>.Instance.getDataStore<ADDataStore> ();
    if (_store != null) {
      // This is a call on the instance, so it reaches the override and skips the first loaded
      // record.
      foreach (var ad in _store.getAll ()) {
        if (ad.ifShow == 1) {
          _all.Add (ad);
        }
      }
      // List.Sort is not stable, so adverts with equal advertSort may come back in any order.
      _all.Sort ((left, right) => {
        if (left.advertSort < right.advertSort) {
          return -1;
        } else if (left.advertSort > right.advertSort) {
          return 1;
        } else {
          return 0;
        }
      });
    }
    return _all;
  }



  /// <summary>
  /// 获取所有AD Picture
  /// </summary>
  public static Dictionary<string, Texture> getAllADPicture (Dictionary<string, Texture> pAllTexture) {
    ADDataStore _store = Singleton<DataManager>.Instance.getDataStore<ADDataStore> ();

    List<ADMetadata> _allAD = _store.getAllAD ();

    Dictionary<string, Texture> _result = new Dictionary<string, Texture> ();

    foreach (var key in pAllTexture.Keys) {
      foreach (var _ad in _allAD) {
        if (_ad.advertPicture == key) {
          _result.Add (key, pAllTexture [key]);
          // Stopping at the first match keeps two adverts that share a picture from adding the
          // same key twice, which Dictionary.Add would reject with an exception.
          break;
        }
      }
    }
    return _result;
  }
}
