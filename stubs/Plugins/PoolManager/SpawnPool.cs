// Replaces the PoolManager plug-in's SpawnPool: keeps a PrefabPool per prefab, hands out instances (reusing
// despawned ones) and culls surplus idle instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// <summary>Prefab pool settings; pass one to CreatePrefabPool to make it live.</summary>
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        /// <summary>How many instances are spawned (in use) from this pool.</summary>
        public int Count
        {
            get { int n = 0; foreach (PrefabPool p in prefabPools) n += p.spawnedCount; return n; }
        }

        /// <summary>Makes the prefab pool live in this pool and preloads its preloadAmount instances.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (prefabPool == null || prefabPool.prefab == null) { Debug.LogError("SpawnPool " + poolName + ": a prefab pool without a prefab"); return; }
            if (GetPrefabPool(prefabPool.prefab) != null) { Debug.LogError("SpawnPool " + poolName + ": a prefab pool for " + prefabPool.prefab.name + " exists already"); return; }
            prefabPool.spawnPool = this;
            prefabPools.Add(prefabPool);
            prefabPool.Preload();
        }

        public PrefabPool GetPrefabPool(Transform prefab)
        {
            foreach (PrefabPool p in prefabPools) if (p.prefab == prefab) return p;
            return null;
        }

        /// <summary>An active instance of the prefab: a despawned one if there is one, else a new one (null at the limit).</summary>
        public Transform Spawn(Transform prefab)
        {
            PrefabPool p = GetPrefabPool(prefab);
            if (p == null)
            {
                p = new PrefabPool(prefab);
                CreatePrefabPool(p);
            }
            return p.Spawn();
        }

        /// <summary>Deactivates the instance and keeps it for the next Spawn.</summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool p in prefabPools) if (p.Despawn(instance)) return;
            Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool p in prefabPools) if (p.IsSpawned(instance)) return true;
            return false;
        }

        void Update()
        {
            foreach (PrefabPool p in prefabPools.ToArray()) p.Cull(Time.deltaTime);
        }
    }
}
