using System;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Navigation
{
    /// <summary>
    /// Finds ground paths by A* over a square grid of cells centred on this object; a cell is closed when
    /// its centre lies in an obstacle box widened by the clearance of the nav type. Helicopters fly straight.
    /// </summary>
    public class UNavPathfinder : MonoBehaviour
    {
        private static UNavPathfinder _active;

        public static UNavPathfinder active => SystemLocator.Get(ref _active);

        public float areaSize = 200f;
        public float cellSize = 2f;
        public List<Bounds> obstacles = new List<Bounds>();

        [NonSerialized] private eMoveNavType navType;

        public void SetNavType(eMoveNavType navType)
        {
            this.navType = navType;
        }

        /// <summary>
        /// True when a straight move from a to b crosses an obstacle (on the XZ plane).
        /// </summary>
        public bool Raycast(Vector3 a, Vector3 b, eMoveNavType navType)
        {
            if (navType == eMoveNavType.HELO) return false;
            foreach (var box in obstacles)
            {
                float tMin = 0f, tMax = 1f;
                if (Slab(a.x, b.x, box.min.x, box.max.x, navType, ref tMin, ref tMax)
                    && Slab(a.z, b.z, box.min.z, box.max.z, navType, ref tMin, ref tMax)) return true;
            }
            return false;
        }

        private static bool Slab(float from, float to, float min, float max, eMoveNavType navType, ref float tMin, ref float tMax)
        {
            // Vehicles keep their half width away from obstacles, infantry half a metre.
            float pad = navType == eMoveNavType.VEHICLE ? 3f : 0.5f, delta = to - from;
            min -= pad;
            max += pad;
            if (Mathf.Abs(delta) < 1e-6f) return from > min && from < max;
            float t0 = (min - from) / delta, t1 = (max - from) / delta;
            tMin = Mathf.Max(tMin, Mathf.Min(t0, t1));
            tMax = Mathf.Min(tMax, Mathf.Max(t0, t1));
            return tMin < tMax;
        }

        private bool IsBlocked(Vector3 p) => Raycast(p, p, navType);

        /// <summary>
        /// The path start, open cell centres, end; false when either end is off the grid or closed, or
        /// no way leads through.
        /// </summary>
        public bool TryGetPath(Vector3 start, Vector3 end, out List<Vector3> path, ePathfindingMode mode)
        {
            path = new List<Vector3> { start };
            if (navType == eMoveNavType.HELO)
            {
                path.Add(end);
                return true;
            }

            float cell = mode == ePathfindingMode.FAST ? cellSize * 2f : cellSize;
            int n = Mathf.Max(1, Mathf.CeilToInt(areaSize / cell));
            Vector3 origin = transform.position - new Vector3(n, 0f, n) * (cell / 2f);
            Vector3 Centre(int id) => origin + new Vector3(id % n + 0.5f, 0f, id / n + 0.5f) * cell;
            int CellOf(Vector3 p)
            {
                int x = Mathf.FloorToInt((p.x - origin.x) / cell), z = Mathf.FloorToInt((p.z - origin.z) / cell);
                return x < 0 || z < 0 || x >= n || z >= n || IsBlocked(p) ? -1 : x + z * n;
            }
            bool Open(int x, int z) => x >= 0 && z >= 0 && x < n && z < n && !IsBlocked(Centre(x + z * n));

            int from = CellOf(start), to = CellOf(end);
            if (from < 0 || to < 0) return false;

            var cost = new float[n * n];
            var cameFrom = new int[n * n];
            Array.Fill(cost, float.MaxValue);
            cost[from] = 0f;
            var open = new PriorityQueue<int, float>();
            open.Enqueue(from, 0f);
            // Octile distance to the goal, in cells.
            float H(int id)
            {
                int dx = Math.Abs(id % n - to % n), dz = Math.Abs(id / n - to / n);
                return Math.Max(dx, dz) + 0.4142f * Math.Min(dx, dz);
            }

            while (open.TryDequeue(out int cur, out float prio) && cur != to)
            {
                if (prio > cost[cur] + H(cur) + 1e-4f) continue;
                int cx = cur % n, cz = cur / n;
                for (int dx = -1; dx <= 1; dx++)
                for (int dz = -1; dz <= 1; dz++)
                {
                    // Diagonal steps may not cut a closed corner.
                    if ((dx == 0 && dz == 0) || !Open(cx + dx, cz + dz)) continue;
                    if (dx != 0 && dz != 0 && (!Open(cx + dx, cz) || !Open(cx, cz + dz))) continue;
                    int next = cx + dx + (cz + dz) * n;
                    float c = cost[cur] + (dx != 0 && dz != 0 ? 1.4142f : 1f);
                    if (c >= cost[next]) continue;
                    cost[next] = c;
                    cameFrom[next] = cur;
                    open.Enqueue(next, c + H(next));
                }
            }
            if (cost[to] == float.MaxValue) return false;

            int at = path.Count;
            for (int id = to; id != from; id = cameFrom[id])
            {
                if (id != to) path.Insert(at, Centre(id));
            }
            path.Add(end);
            return true;
        }
    }
}
