using System;
using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Navigation
{
    /// <summary>
    /// Finds ground paths by A* over a square grid of cells centred on this object; a cell is closed
    /// when its centre lies in an obstacle box widened by the clearance of the current nav type.
    /// Helicopters fly straight.
    /// </summary>
    public class UNavPathfinder : MonoBehaviour
    {
        private static UNavPathfinder _active;

        public static UNavPathfinder active
        {
            get
            {
                if (_active == null)
                {
                    _active = FindObjectOfType<UNavPathfinder>();
                    if (_active == null) _active = new GameObject("UNavPathfinder").AddComponent<UNavPathfinder>();
                }
                return _active;
            }
        }

        public float areaSize = 200f;
        public float cellSize = 2f;
        public List<Bounds> obstacles = new List<Bounds>();

        [NonSerialized] private eMoveNavType navType;

        public void SetNavType(eMoveNavType navType)
        {
            this.navType = navType;
        }

        /// <summary>
        /// Half the width a unit of this nav type keeps from obstacles.
        /// </summary>
        public static float GetClearance(eMoveNavType navType)
        {
            return navType == eMoveNavType.VEHICLE ? 3f : 0.5f;
        }

        /// <summary>
        /// True when a straight move from a to b hits an obstacle (on the XZ plane).
        /// </summary>
        public bool Raycast(Vector3 a, Vector3 b, eMoveNavType navType)
        {
            if (navType == eMoveNavType.HELO) return false;
            float pad = GetClearance(navType);
            foreach (var box in obstacles)
            {
                if (SegmentHitsXZ(a, b, box.min.x - pad, box.max.x + pad, box.min.z - pad, box.max.z + pad)) return true;
            }
            return false;
        }

        private static bool SegmentHitsXZ(Vector3 a, Vector3 b, float minX, float maxX, float minZ, float maxZ)
        {
            float tMin = 0f, tMax = 1f;
            return Slab(a.x, b.x - a.x, minX, maxX, ref tMin, ref tMax)
                && Slab(a.z, b.z - a.z, minZ, maxZ, ref tMin, ref tMax);
        }

        private static bool Slab(float start, float delta, float min, float max, ref float tMin, ref float tMax)
        {
            if (Mathf.Abs(delta) < 1e-6f) return start > min && start < max;
            float t0 = (min - start) / delta, t1 = (max - start) / delta;
            if (t0 > t1) (t0, t1) = (t1, t0);
            tMin = Mathf.Max(tMin, t0);
            tMax = Mathf.Min(tMax, t1);
            return tMin < tMax;
        }

        private bool IsBlocked(Vector3 point)
        {
            float pad = GetClearance(navType);
            foreach (var box in obstacles)
            {
                if (point.x > box.min.x - pad && point.x < box.max.x + pad
                    && point.z > box.min.z - pad && point.z < box.max.z + pad) return true;
            }
            return false;
        }

        /// <summary>
        /// The path from start to end through open cells (start, the cell centres, end); false when
        /// either end is outside the grid or closed, or no way leads through.
        /// </summary>
        public bool TryGetPath(Vector3 start, Vector3 end, out List<Vector3> path, ePathfindingMode mode)
        {
            path = new List<Vector3>();
            if (navType == eMoveNavType.HELO)
            {
                path.Add(start);
                path.Add(end);
                return true;
            }

            float cell = mode == ePathfindingMode.FAST ? cellSize * 2f : cellSize;
            int n = Mathf.Max(1, Mathf.CeilToInt(areaSize / cell));
            Vector3 origin = transform.position - new Vector3(n * cell, 0f, n * cell) / 2f;
            Vector3 Centre(int id) => origin + new Vector3((id % n + 0.5f) * cell, 0f, (id / n + 0.5f) * cell);
            int CellOf(Vector3 p)
            {
                int x = Mathf.FloorToInt((p.x - origin.x) / cell), z = Mathf.FloorToInt((p.z - origin.z) / cell);
                return x < 0 || z < 0 || x >= n || z >= n ? -1 : x + z * n;
            }

            int from = CellOf(start), to = CellOf(end);
            if (from < 0 || to < 0 || IsBlocked(start) || IsBlocked(end)) return false;

            var blocked = new bool?[n * n];
            bool Open(int x, int z)
            {
                if (x < 0 || z < 0 || x >= n || z >= n) return false;
                int id = x + z * n;
                blocked[id] ??= IsBlocked(Centre(id));
                return !blocked[id].Value;
            }

            var cost = new float[n * n];
            var cameFrom = new int[n * n];
            Array.Fill(cost, float.MaxValue);
            cost[from] = 0f;
            var open = new PriorityQueue<int, float>();
            open.Enqueue(from, 0f);
            float Heuristic(int id)
            {
                int dx = Math.Abs(id % n - to % n), dz = Math.Abs(id / n - to / n);
                return Math.Max(dx, dz) + 0.4142f * Math.Min(dx, dz);
            }

            while (open.TryDequeue(out int current, out float priority))
            {
                if (current == to) break;
                if (priority > cost[current] + Heuristic(current) + 1e-4f) continue;
                int cx = current % n, cz = current / n;
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dz = -1; dz <= 1; dz++)
                    {
                        if ((dx == 0 && dz == 0) || !Open(cx + dx, cz + dz)) continue;
                        // Diagonal steps may not cut a closed corner.
                        if (dx != 0 && dz != 0 && (!Open(cx + dx, cz) || !Open(cx, cz + dz))) continue;
                        int next = cx + dx + (cz + dz) * n;
                        float nextCost = cost[current] + (dx != 0 && dz != 0 ? 1.4142f : 1f);
                        if (nextCost >= cost[next]) continue;
                        cost[next] = nextCost;
                        cameFrom[next] = current;
                        open.Enqueue(next, nextCost + Heuristic(next));
                    }
                }
            }
            if (cost[to] == float.MaxValue) return false;

            path.Add(end);
            for (int id = cameFrom[to]; to != from && id != from; id = cameFrom[id])
            {
                path.Add(Centre(id));
            }
            path.Add(start);
            path.Reverse();
            return true;
        }
    }
}
