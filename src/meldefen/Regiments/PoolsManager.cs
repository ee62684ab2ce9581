using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments
{
    /// <summary>
    /// Keeps inactive copies of prefabs for reuse. Taking from an empty pool makes a new copy: a miss.
    /// </summary>
    public class PoolsManager : MonoBehaviour
    {
        static PoolsManager _active;
        public static PoolsManager active => SystemLocator.Get(ref _active);

        class Pool
        {
            public Stack<GameObject> free = new Stack<GameObject>();
            public int misses;
        }

        readonly Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();
        readonly Dictionary<GameObject, Pool> taken = new Dictionary<GameObject, Pool>();

        /// <summary> Creates a pool of count copies of prefab, unless it has one already. </summary>
        public void LazilyInitializeNewPool(GameObject prefab, int count)
        {
            if (pools.ContainsKey(prefab)) return;
            Pool pool = GetPool(prefab);
            for (int i = 0; i < count; i++) pool.free.Push(MakeCopy(prefab));
        }

        /// <summary>
        /// A copy of prefab from its pool (created when missing); reportMisses logs each new copy made.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent, bool reportMisses)
        {
            return active.Take(prefab, pos, rot, parent, reportMisses);
        }

        /// <summary> Puts a pooled copy back; a copy from no pool is destroyed. </summary>
        public void Release(GameObject go)
        {
            if (!taken.TryGetValue(go, out Pool pool))
            {
                Destroy(go);
                return;
            }
            taken.Remove(go);
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            pool.free.Push(go);
        }

        GameObject Take(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent, bool reportMisses)
        {
            Pool pool = GetPool(prefab);
            GameObject go = null;
            while (go == null && pool.free.Count > 0) go = pool.free.Pop();
            if (go == null)
            {
                go = MakeCopy(prefab);
                pool.misses++;
                if (reportMisses) Debug.LogWarning($"Pool miss: {prefab.name} ({pool.misses} misses)");
            }
            taken[go] = pool;
            go.transform.SetParent(parent, false);
            go.transform.SetPositionAndRotation(pos, rot);
            go.SetActive(true);
            return go;
        }

        Pool GetPool(GameObject prefab)
        {
            if (!pools.TryGetValue(prefab, out Pool pool)) pools[prefab] = pool = new Pool();
            return pool;
        }

        GameObject MakeCopy(GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab, transform);
            go.SetActive(false);
            return go;
        }
    }
}
