/*
 * Builds two parallel three-point paths 5 units apart while drawing gizmos, adds ending points to
 * the second path, and draws both with every point labelled by its index.
 */
using System.Collections.Generic;
using UnityEngine;
using meldefen;

public class TEST_PathPointInsertion : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        List<Vector3> points = new List<Vector3>();
        points.Add(transform.position);
        points.Add(transform.position + Vector3.forward * 10f);
        points.Add(transform.position + Vector3.forward * 20f);

        MPath callerPath = new MPath(points);

        List<Vector3> pointsShrinked = new List<Vector3>();
        pointsShrinked.Add(transform.position + Vector3.right * 5f);
        pointsShrinked.Add(transform.position + Vector3.forward * 10f + Vector3.right * 5f);
        pointsShrinked.Add(transform.position + Vector3.forward * 20f + Vector3.right * 5f);

        MPath pointsShrinkedPath = new MPath(pointsShrinked);

        float endingLength = 3;
        pointsShrinkedPath = GetPathWithEndings(pointsShrinkedPath, endingLength);

        Visualizer.basics().Path(callerPath, Color.white / 2f);
        Visualizer.basics().Path(pointsShrinkedPath, Color.white / 2f);

        for (int i = 0; i < callerPath.Count; i++)
        {
            Vector3 p = callerPath.points[i];

            Visualizer.primitives().Point(p, Color.green, 0.5f);
            GizmoText.DrawText(i.ToString(), p, Color.green);
        }

        for (int i = 0; i < pointsShrinkedPath.Count; i++)
        {
            Vector3 p = pointsShrinkedPath.points[i];

            Visualizer.primitives().Point(p, Color.green, 0.5f);
            GizmoText.DrawText(i.ToString(), p, Color.green);
        }
    }

    /// <summary>
    /// For an open path, adds a point endingLength from the start toward the second point and one
    /// endingLength from the end toward the second-last point, keeping the middle points; a closed
    /// path comes back as the same instance. Needs at least two points. Example: points at 0, 10
    /// and 20 along forward with length 3 give 0, 3, 10, 17, 20.
    /// </summary>
    protected MPath GetPathWithEndings(MPath mPath, float endingLength)
    {
        if (mPath.isClosed)
            return mPath;

        // MoveTowards stops at its target, so a length longer than the first segment lands on the
        // second point instead of overshooting.
        Vector3 from = Vector3.MoveTowards(mPath.points[0], mPath.points[1], endingLength); ;
        Vector3 to = Vector3.MoveTowards(mPath.points[mPath.Count - 1], mPath.points[mPath.Count - 2], endingLength);

        // Interior points only; with two points this range is empty and the result is first, from,
        // to, last.
        List<Vector3> rangeCopy = mPath.points.GetRange(1, mPath.Count - 2);

        List<Vector3> newPosList = new List<Vector3>();
        newPosList.Add(mPath.First);
        newPosList.Add(from);
        newPosList.AddRange(rangeCopy);
        newPosList.Add(to);
        newPosList.Add(mPath.Last);

        MPath mPathNew = new MPath(newPosList);
        return mPathNew;
    }
}
