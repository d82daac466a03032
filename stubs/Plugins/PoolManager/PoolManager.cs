// Replaces the PoolManager plug-in (PathologicalGames): the static table of named spawn pools.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The named pools; a destroyed pool drops out.</summary>
    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>Makes a pool on a new object named poolName + "Pool"; a pool of the same name is replaced in the table.</summary>
        public SpawnPool Create(string poolName)
        {
            GameObject go = new GameObject(poolName + "Pool");
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        public SpawnPool this[string poolName]
        {
            get
            {
                if (!TryGetValue(poolName, out SpawnPool p)) throw new KeyNotFoundException("No SpawnPool named " + poolName);
                return p;
            }
        }
        public bool ContainsKey(string poolName) { return TryGetValue(poolName, out SpawnPool p); }
        public bool TryGetValue(string poolName, out SpawnPool pool)
        {
            if (pools.TryGetValue(poolName, out pool) && pool == null) { pools.Remove(poolName); pool = null; }
            return pool != null;
        }
        public int Count { get { foreach (string k in new List<string>(pools.Keys)) ContainsKey(k); return pools.Count; } }
    }
}
