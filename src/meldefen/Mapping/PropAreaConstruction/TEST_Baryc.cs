/*
 * Draws the axis-aligned box around a triangle given by three transforms, the triangle's edges,
 * and a reference point moved onto the triangle by barycentric interpolation. The reference
 * point's XZ position gives three weights, which blend the corner heights into the point's Y. The
 * weights are printed beside the point as U, V and W.
 */
using UnityEngine;
using meldefen.Mapping;
using meldefen;
using meldefen.Mapping.PropAreaConstruction;

namespace meldefen.Mapping.PropAreaConstruction
{
    public class TEST_Baryc : MonoBehaviour
    {
        public Transform tr0;
        public Transform tr1;
        public Transform tr2;
        public Transform refTr;

        private void OnDrawGizmos()
        {
            // If any transform is unassigned, no gizmo is drawn.
            if (tr0 == null || tr1 == null || tr2 == null || refTr == null) return;

            Vector3 v0 = tr0.position;
            Vector3 v1 = tr1.position;
            Vector3 v2 = tr2.position;
            Vector3 vr = refTr.position;

            float xMin = Mathf.Min(v0.x, v1.x, v2.x);
            float yMin = Mathf.Min(v0.y, v1.y, v2.y);
            float zMin = Mathf.Min(v0.z, v1.z, v2.z);

            float xMax = Mathf.Max(v0.x, v1.x, v2.x);
            float yMax = Mathf.Max(v0.y, v1.y, v2.y);
            float zMax = Mathf.Max(v0.z, v1.z, v2.z);

            Vector3 min = new Vector3(xMin, yMin, zMin);
            Vector3 max = new Vector3(xMax, yMax, zMax);

            Vector3 size = max - min;
            // Bounds takes a center and a full size, so the midpoint of min and max with size max
            // - min encloses all three corners. For example, x values 0, 4 and 2 give min 0, max
            // 4, center 2 and size 4.
            Vector3 center = Vector3.Lerp(min, max, 0.5f);

            Bounds bounds = new Bounds(center, size);

            Visualizer.basics(eVisType.Gizmo).Bounds(bounds, Color.green);

            Visualizer.primitives(eVisType.Gizmo).Line(v0, v1, Color.white / 2f);
            Visualizer.primitives(eVisType.Gizmo).Line(v1, v2, Color.white / 2f);
            Visualizer.primitives(eVisType.Gizmo).Line(v2, v0, Color.white / 2f);

            // Only X and Z feed the weights, so the reference point's own height does not change
            // them.
            Vector3 weights = Math3d.Queries.GetBarycentricCoordsXZ(vr, v0, v1, v2);

            // Weighted sum of the corner heights. Weights (0.5, 0.25, 0.25) with heights 0, 4 and
            // 8 put the point at Y = 0 + 1 + 2 = 3.
            vr = vr.CopySetY((v0.y * weights.x) + (v1.y * weights.y) + (v2.y * weights.z));

            Visualizer.primitives(eVisType.Gizmo).Point(vr, Color.magenta, 1f);

            GizmoText.DrawText("U: " + weights.x.ToString("0.00"), vr, Color.white, 12, 50);
            GizmoText.DrawText("V: " + weights.y.ToString("0.00"), vr, Color.white, 12, 35);
            GizmoText.DrawText("W: " + weights.z.ToString("0.00"), vr, Color.white, 12, 20);
        }
    }
}
