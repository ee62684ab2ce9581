/*
 * Puts a two-point path between trA and trB, walks signed distances from the reference position
 * along it, inserts each reached point into the walker, and draws the walker's points with the
 * segment and reference marked. Nothing is drawn unless all three transforms are set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using meldefen;

public class TEST_PointOnSeg : MonoBehaviour
{
    public float offset = 0.1f;
    public Transform trA;
    public Transform trB;
    public Transform refTr;

    /// <summary>
    /// Falls back to the origin when trA is unset; the next two properties do the same for their
    /// transforms.
    /// </summary>
    public Vector3 segA
    {
        get
        {
            if (trA == null)
                return Vector3.zero;

            return trA.position;
        }
    }

    public Vector3 segB
    {
        get
        {
            if (trB == null)
                return Vector3.zero;

            return trB.position;
        }
    }

    public Vector3 refPos
    {
        get
        {
            if (refTr == null)
                return Vector3.zero;

            return refTr.position;
        }
    }

    private void OnDrawGizmos()
    {
        if (trA == null || trB == null || refTr == null)
            return;

        List<Vector3> l = new List<Vector3>() { segA, segB };
        MPath testPath = new MPath(l, false);

        MPathWalker walker = new MPathWalker(testPath);

        List<Vector3> posList = new List<Vector3>();

        // Thirty distances of -15 to 14 steps of offset; with offset 0.1 that is -1.5 to 1.4.
        for (int i = -15; i < 15; i++)
        {

            float dist = i * offset;

            // Distances whose magnitude exceeds the path length are skipped.
            if (Mathf.Abs(dist) > walker.length)
                continue;

            Vector3 p = walker.Walk(refPos, dist);

            posList.Add(p);
        }

        // Points are inserted only after all walks, so no insertion changes the walker between
        // Walk calls.
        posList.ForEach((wp) => walker.InsertPoint(wp));

        Visualizer.basics().Points(walker.pointDatas.Select((p) => p.pos).ToList(), Color.green, 0.1f);

        Visualizer.primitives().Circle(segA, Color.white, 0.2f);
        Visualizer.primitives().Circle(segB, Color.white, 0.2f);
        Visualizer.primitives().Line(segA, segB, Color.white/2f);

        Visualizer.primitives().Circle(refPos, Color.red, 0.2f);
    }
}
