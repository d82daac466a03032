/*
 * Creates buffs by ID from their metadata and a loaded prefab. Each new buff is parented under
 * this manager's transform and kept in a list. clearBuffs later finishes every buff, destroys
 * every child object and releases unused assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Buff管理类
/// </summary>
public class BuffManager : Singleton<BuffManager>
{
    List<Buff> buffs = new List<Buff>();

    /// <summary>
    /// 创建一个Buff
    /// </summary>
    /// <param name="pBuffID"></param>
    /// <returns></returns>
    public Buff createBuff(int pBuffID)
    {
        BuffMetadata tBuffData = BuffDataStore.getDataByBuffID(pBuffID);

        if (tBuffData == null)
        {
            Debug.LogError("BuffID :: " + pBuffID + " doesn't exsist!!!!!");
            return null;
        }
        
        Buff tBuff = ResourceLoader.loadBuff(tBuffData.buffPrefab, false);
        if (tBuff == null)
        {
            Debug.Log("BuffID :: " + pBuffID + " doesn't exsist!!!!!");
            return null;
        }
        tBuff.transform.parent = transform;
        buffs.Add(tBuff);
        return tBuff;
    }
    public void clearBuffs()
    {
        foreach (Buff buff in buffs)
        {
            if (buff != null)
            {
                buff.finishBuff();
            }
        }

        // GetComponentsInChildren includes this object's own transform, so it is skipped here.
        // Every other descendant is destroyed, whether or not it came from createBuff.
        Transform[] children = GetComponentsInChildren<Transform>();
        foreach (Transform child in children)
        {
            if (child != transform)
                Destroy(child.gameObject);
        }
        buffs.Clear();

        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
