/*
 * Samples a square grid of points, filters it against two circles on the XZ plane centred at the
 * origin, and draws the remaining points with both circles as red outlines. Reload has to run to
 * fill the lists; until then OnDrawGizmos draws nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using meldefen.Math3d;
using meldefen;
using Math3d = meldefen.Math3d;

public class TEST_PointFilter : MonoBehaviour
{
    public float radiusFrom = 120f;
    public float radiusTo = 260f;
    public float step = 2f;

    private List<Vector3> points;
    private List<Vector3> innerCircle;
    private List<Vector3> outerCircle;

    void Reload()
    {
        innerCircle = Math3d.Construct.MakeCircleXZ(Vector3.zero, radiusFrom);
        outerCircle = Math3d.Construct.MakeCircleXZ(Vector3.zero, radiusTo);
        // The grid spans twice the outer radius so it covers the whole outer circle at the given
        // spacing.
        points = new RegularGrid(Vector3.zero, radiusTo * 2, step, step).GetNodesFlat();

        // A non-positive inner radius skips the inner filtering step.
        if (radiusFrom > 0)
            points = Filter.FilterPoints(points, innerCircle, Filter.eFiltrationType.Exclude);

        points = Filter.FilterPoints(points, outerCircle, Filter.eFiltrationType.Include);
    }

    private void OnDrawGizmos()
    {
        if ((points == null) || (points.Count == 0))
            return;
        if ((innerCircle == null) || (innerCircle.Count == 0))
            return;
        if ((outerCircle == null) || (outerCircle.Count == 0))
            return;

        Visualizer.basics().Points(points, Color.green, step / 2f);
        Visualizer.basics().Path(innerCircle, Color.red, true);
        Visualizer.basics().Path(outerCircle, Color.red, true);
    }
}
