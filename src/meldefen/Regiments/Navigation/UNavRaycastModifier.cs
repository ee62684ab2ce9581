using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Navigation
{
    /// <summary>
    /// Straightens a found path: from each kept point it jumps to the farthest later point that a
    /// straight move of its nav type reaches unblocked, dropping the points in between.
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
            preprocPath = Preprocess(path);
            var result = new List<Vector3>();
            if (preprocPath.Count == 0) return result;

            var nav = UNavPathfinder.active;
            int from = 0;
            result.Add(preprocPath[0]);
            while (from < preprocPath.Count - 1)
            {
                int to = preprocPath.Count - 1;
                while (to > from + 1 && nav.Raycast(preprocPath[from], preprocPath[to], navType)) to--;
                result.Add(preprocPath[to]);
                from = to;
            }
            return result;
        }

        private static List<Vector3> Preprocess(List<Vector3> path)
        {
            var output = new List<Vector3>();
            foreach (var point in path)
            {
                if (output.Count > 0 && (point - output[^1]).sqrMagnitude < 1e-6f) continue;
                if (output.Count > 1)
                {
                    Vector3 dirLast = (output[^1] - output[^2]).normalized;
                    Vector3 dirNext = (point - output[^1]).normalized;
                    if (Vector3.Dot(dirLast, dirNext) > 0.9999f) output.RemoveAt(output.Count - 1);
                }
                output.Add(point);
            }
            return output;
        }
    }
}
