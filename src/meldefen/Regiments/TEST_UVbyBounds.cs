/*
 * Gizmo that draws a closed map path in green and labels each point with the UV that
 * MeshUtilities.UVCoordinatesByBounds computes for it, using the chosen axis-size method.
 */
using meldefen;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Meshing;
using System.Collections.Generic;
using UnityEngine;


namespace meldefen.Regiments
{
    public
    class TEST_UVbyBounds : MonoBehaviour
    {
        public MapClosedPath path;
        public MeshUtilities.eAxisSizeMethod method;

        private void OnDrawGizmos()
        {
            if (path == null) return;

           // The points are fetched once, so the drawn outline and the UV labels use the same
           // list.
           List<Vector3> points = path.GetActualPath().points;
           Visualizer.basics().Path(points, Color.green, true);

            Vector2[] uvs = MeshUtilities.UVCoordinatesByBounds(points, method);
            // The loop runs over the UV array and indexes points with the same index, which relies
            // on one UV per point.
            for (int i = 0; i < uvs.Length; i++)
            {
                GizmoText.DrawText(text: uvs[i].ToString("0.0"),
                                   worldTransform: points[i],
                                   color: Color.white,
                                   size: 13, 
                                   offsetPerc: 13f);
            }
        }
    }
}
