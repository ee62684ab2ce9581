/*
 * Gizmo readout of how a reference transform's position relates to a map path. A new MPathWalker
 * is built from the path's control points on every draw. Align turns refTr's position into dirPos,
 * and GetSegData picks the segment for that point. Each segment is labelled with a dot product,
 * the chosen segment's ends are circled and its index printed, and a yellow line with a distance
 * label joins the reference point to dirPos.
 */
using meldefen.Mapping.Markup.MapPaths;
using UnityEngine;
using meldefen;

namespace meldefen.Regiments
{
    public
    class TEST_ProjectPointOnPath : MonoBehaviour
    {
        public MapPath mapPath;
        public Transform refTr;

        private void OnDrawGizmos() {
            if (mapPath == null || refTr == null) return;

            var ptDistList = mapPath.GetControlPoints();
            var refPos = refTr.position;

            // The walker is rebuilt on every draw, so path edits show immediately, at the cost of
            // one allocation per gizmo pass.
            MPathWalker mPath = new(new MPath(ptDistList, closed: false));

            Vector3 dirPos = mPath.Align(refPos);
            var segData = mPath.GetSegData(dirPos, assignAlongAxis: false);
            foreach (MSegData msd in mPath.segDatas) {
                var segmentDir = msd.end - msd.start;
                var pointDir = dirPos - msd.start;
                // Both vectors are normalized, so the label runs from -1 to 1. It shows 1.00 when
                // dirPos lies ahead along the segment from its start and -1.00 when it lies
                // behind. It shows 0 when dirPos equals the start, because a zero vector
                // normalizes to zero.
                float dot = Vector3.Dot(pointDir.normalized, segmentDir.normalized);
                GizmoText.DrawText(text: $"Dot: {dot.ToString("0.00")}",
                                   worldTransform: msd.mid,
                                   color: Color.magenta,
                                   size: 14,
                                   offsetPerc: 34f);
            }
            Visualizer.primitives().Circle(segData.start, Color.magenta, 4f);
            Visualizer.primitives().Circle(segData.end, Color.magenta, 4f);
            GizmoText.DrawText(text: segData.index.ToString(),
                               worldTransform: segData.mid,
                               color: Color.magenta,
                               size: 14,
                               offsetPerc: 14f);
            // This is the straight-line distance between the reference position and its aligned
            // point.
            float dist = dirPos.DistTo(refPos);
            Visualizer.primitives().Point(refPos, Color.green, 3f);
            Visualizer.primitives().Line(refPos, dirPos, Color.yellow);
            GizmoText.DrawText(text: dist.ToString("0.0"),
                               worldTransform: refPos,
                               color: Color.green,
                               size: 14, offsetPerc: 14f);
        }
    }
}
