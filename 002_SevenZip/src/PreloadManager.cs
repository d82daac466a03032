/*
 * Keeps one loaded prefab per path, each in its own SpawnPool, and spawns instances from it. The
 * preloadOne, preloadOneHero, preloadOneSkill and preloadOneBuff methods differ only in where they
 * load from. Each returns false when the path is already preloaded or nothing loads, and true
 * after creating a new pool. spawnOne draws from that pool, and clearAllPreloads drops the
 * references.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class PreloadManager : Singleton<PreloadManager> {
	private Dictionary<string, SpawnPool> poolDic = new Dictionary<string, SpawnPool>();
	private Dictionary<string, Transform> preloadDic = new Dictionary<string, Transform>();
	
	/// <summary>
	/// 预加载一个游戏对象
	/// 通过SPool创建
	/// </summary>
	public bool preloadOne(string pPath, int pCount) {
		// A path already preloaded returns false, so a later call's pCount is ignored.
		if (!preloadDic.ContainsKey(pPath)) {
			Transform tTrans = Resources.Load<Transform>(pPath);
			if (tTrans == null)
			{
				return false;
			}
			preload(tTrans, pPath, pCount);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 预加载一个Hero
	/// </summary>
	/// <returns><c>true</c>, if one was preloaded, <c>false</c> otherwise.</returns>
	/// <param name="pPath">P path.</param>
	/// <param name="pCount">P count.</param>
	public bool preloadOneHero(string pPath, int pCount = 1) {
		if (!preloadDic.ContainsKey(pPath)) {
			Transform tTrans = null;
			// The loaded object must be a GameObject; anything else returns false.
			Object loaded = Singleton<AssetsBundleManager>.Instance.loadHero(pPath);
			if(loaded != null)
			{
				GameObject  go = loaded as GameObject;
				if(go != null)
				{
					tTrans = go.transform;
				}
			}

			if (tTrans == null)
			{
				return false;
			}
			preload(tTrans, pPath, pCount);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 预加载一个Skill
	/// </summary>
	/// <returns><c>true</c>, if one skill was preloaded, <c>false</c> otherwise.</returns>
	/// <param name="pPath">P path.</param>
	public bool preloadOneSkill(string pPath, int pCount = 1) {
		if (!preloadDic.ContainsKey(pPath)) {
			Transform tTrans = null;
			Object loaded = Singleton<AssetsBundleManager>.Instance.loadSkill(pPath);
			if(loaded != null)
			{
				GameObject  go = loaded as GameObject;
				if(go != null)
				{
					tTrans = go.transform;
				}
			}
			
			if (tTrans == null)
			{
				return false;
			}
			preload(tTrans, pPath, pCount);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 预加载一个buff
	/// </summary>
	/// <returns><c>true</c>, if one buff was preloaded, <c>false</c> otherwise.</returns>
	/// <param name="pPath">P path.</param>
	public bool preloadOneBuff(string pPath, int pCount = 1) {
		if (!preloadDic.ContainsKey(pPath)) {
			Transform tTrans = null;
			Object loaded = Singleton<AssetsBundleManager>.Instance.loadBuff(pPath);
			if(loaded != null)
			{
				GameObject  go = loaded as GameObject;
				if(go != null)
				{
					tTrans = go.transform;
				}
			}
			
			if (tTrans == null)
			{
				return false;
			}
			preload(tTrans, pPath, pCount);
			return true;
		}
		return false;
	}


	private void preload(Transform pTrans, string pPath, int pCount) {
		// The pool name comes from the current pool count: the first is "P0_", the second "P1_".
		SpawnPool sPool = PoolManager.Pools.Create("P" + poolDic.Keys.Count + "_");
		poolDic.Add(pPath, sPool);
		preloadDic.Add(pPath, pTrans);
		
		PrefabPool pPrefab = new PrefabPool(pTrans);
		pPrefab.preloadAmount = pCount;
		pPrefab.limitInstances = false;	//如果预加载值为true, 是否设置池中子物体数量上限
		pPrefab.cullDespawned = true;	//设置是否裁剪闲置的物体
		// Example: with pCount 3, idle instances start being culled above 5.
		pPrefab.cullAbove = pCount + 2;	//只有当池中的闲置物体数量超过这个数量时,才会启动裁剪流程
		pPrefab.cullDelay = 5;	//延时5秒,如果闲置的物体数量超过上面的值, 每隔5秒销毁最多cullMaxPerPass个
		pPrefab.cullMaxPerPass = 10;	//最多销毁10个
		sPool._perPrefabPoolOptions.Add(pPrefab);
		sPool.CreatePrefabPool(sPool._perPrefabPoolOptions[sPool.Count]);
	}
	
	public Transform spawnOne(string pPath) {
		if (poolDic.ContainsKey(pPath) && preloadDic.ContainsKey(pPath)) {
			// Returns null for a path that was never preloaded.
			return poolDic[pPath].Spawn(preloadDic[pPath]);
		}
		return null;
	}
	
	public void clearAllPreloads() {
		//只清理引用，当释放没用的资源时再会真正 删除
		// 因为真的GameObject 已经在游戏中使用了,所以没用的仅仅是引用
		preloadDic.Clear();
		// Only the dictionaries are cleared; the pools already created in PoolManager.Pools are
		// not destroyed here.
		poolDic.Clear();
		// 释放没有用的资源
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
