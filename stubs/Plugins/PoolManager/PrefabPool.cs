// Replaces the PoolManager plug-in's PrefabPool: the instances of one prefab in a SpawnPool, spawned and despawned,
// with preloading, an optional instance limit and culling of surplus despawned instances.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Holds one prefab's instances in a spawned list and a despawned list: Spawn reuses the
    /// earliest despawned instance before it instantiates a new one, Despawn moves the instance
    /// back and deactivates it, and the count properties, Spawn and Cull first drop instances that
    /// were destroyed elsewhere.
    /// </summary>
    [Serializable]
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool cullDespawned;
        /// <summary>Culling starts when more than this many instances are despawned.</summary>
        public int cullAbove = 50;
        /// <summary>Seconds between cull passes.</summary>
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;

        [NonSerialized] internal SpawnPool spawnPool;
        [NonSerialized] readonly List<Transform> spawned = new List<Transform>();
        [NonSerialized] readonly List<Transform> despawned = new List<Transform>();
        [NonSerialized] float cullTimer;

        public PrefabPool() { }
        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        public int spawnedCount { get { Prune(); return spawned.Count; } }
        public int despawnedCount { get { Prune(); return despawned.Count; } }
        public int totalCount { get { Prune(); return spawned.Count + despawned.Count; } }

        // Instances the game destroyed itself are forgotten.
        void Prune()
        {
            spawned.RemoveAll(t => t == null);
            despawned.RemoveAll(t => t == null);
        }

        internal void Preload()
        {
            while (totalCount < preloadAmount)
            {
                if (limitInstances && totalCount >= limitAmount) break;
                Transform t = NewInstance();
                if (t == null) break;
                t.gameObject.SetActive(false);
                despawned.Add(t);
            }
        }

        internal Transform Spawn()
        {
            Prune();
            Transform t;
            if (despawned.Count > 0)
            {
                t = despawned[0];
                despawned.RemoveAt(0);
                // back as Instantiate would give it: at the prefab's place, rotation and scale, under the pool
                Transform group = Group();
                if (t.parent != group) t.SetParent(group, false);
                t.position = prefab.position;
                t.rotation = prefab.rotation;
                t.localScale = prefab.localScale;
            }
            else
            {
                if (limitInstances && spawned.Count >= limitAmount) return null;
                t = NewInstance();
                if (t == null) return null;
            }
            spawned.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }

        internal bool Despawn(Transform t)
        {
            if (t == null || !spawned.Remove(t)) return false;
            despawned.Add(t);
            t.gameObject.SetActive(false);
            Transform group = Group();
            if (group != null && t.parent != group) t.SetParent(group, false);
            cullTimer = 0f;
            return true;
        }

        internal bool IsSpawned(Transform t) { return t != null && spawned.Contains(t); }

        /// <summary>Every cullDelay seconds while more than cullAbove are despawned, destroys up to cullMaxPerPass of them.</summary>
        internal void Cull(float deltaTime)
        {
            Prune();
            if (!cullDespawned || despawned.Count <= cullAbove) { cullTimer = 0f; return; }
            cullTimer += deltaTime;
            if (cullTimer < cullDelay) return;
            cullTimer = 0f;
            for (int n = 0; n < cullMaxPerPass && despawned.Count > cullAbove; n++)
            {
                Transform t = despawned[despawned.Count - 1];
                despawned.RemoveAt(despawned.Count - 1);
                UnityEngine.Object.Destroy(t.gameObject);
            }
        }

        Transform Group() { return spawnPool != null ? spawnPool.transform : null; }

        Transform NewInstance()
        {
            if (prefab == null) { Debug.LogError("PrefabPool: the prefab is gone"); return null; }
            Transform t = (Transform)UnityEngine.Object.Instantiate(prefab);
            Transform group = Group();
            if (group != null) t.SetParent(group, true);
            return t;
        }
    }
}
