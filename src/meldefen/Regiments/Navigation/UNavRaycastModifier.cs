using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Navigation
{
    /// <summary>
    /// Straightens a found path: from each kept point it goes to the farthest later point that a straight
    /// move of its nav type reaches unblocked, dropping the points in between.
    /// </summary>
    public class UNavRaycastModifier
    {
        private readonly eMoveNavType navType;

        /// <summary>
        /// The last input path without repeated points and without points where it runs straight on.
        /// </summary>
        public List<Vector3> preprocPath { get; private set; } = new List<Vector3>();

        public UNavRaycastModifier(eMoveNavType navType)
        {
            this.navType = navType;
        }

        public List<Vector3> ProcessPath(List<Vector3> path)
        {
            var pre = preprocPath = new List<Vector3>();
            foreach (var p in path)
            {
                if (pre.Count > 0 && (p - pre[^1]).sqrMagnitude < 1e-6f) continue;
                if (pre.Count > 1 && Vector3.Dot((pre[^1] - pre[^2]).normalized, (p - pre[^1]).normalized) > 0.9999f) pre.RemoveAt(pre.Count - 1);
                pre.Add(p);
            }

            var result = new List<Vector3>();
            for (int from = 0, to; from < pre.Count; from = to)
            {
                result.Add(pre[from]);
                for (to = pre.Count - 1; to > from + 1 && UNavPathfinder.active.Raycast(pre[from], pre[to], navType); to--) { }
                if (to == from) break;
            }
            return result;
        }
    }
}
