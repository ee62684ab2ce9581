/*
 * Checks geometry helpers two ways: through gizmo output of TEST_ scripts, parsed back into
 * numbers, and directly on MPath and MPathWalker. The expected values are hand-traced along a
 * fixed L path, from the origin to (10, 0, 0) to (10, 0, 10), open or closed.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen;
using meldefen.Mapping.PropAreaConstruction;
using UnityEngine;
using Xunit;

public class GeometryTests
{
	/// <summary>
	/// Renders gizmos once and keeps only the lines for one draw kind.
	/// </summary>
	static string[] Drawn(string kind) => Play.Lines(Play.Capture(() => Host.DrawGizmos())).Where(l => l.Contains(kind)).ToArray();

	static Vector3 Pos(string line)
	{
		// Takes the first parenthesised triple; invariant culture keeps '.' as the decimal point.
		// For example, "DrawSphere (2.00, 1.60, 4.00) r=1" gives (2, 1.6, 4).
		var f = line.Substring(line.IndexOf('(') + 1).Split(')')[0].Split(',').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(f[0], f[1], f[2]);
	}

	/// <summary>
	/// Compares string forms, which print two decimals as the gizmo lines show, so float noise
	/// below that rounding passes.
	/// </summary>
	static void Near(IEnumerable<Vector3> expected, IEnumerable<Vector3> actual) =>
		Assert.Equal(expected.Select(v => v.ToString()), actual.Select(v => v.ToString()));

	static Transform At(float x, float y, float z) { var t = new GameObject("p").transform; t.position = new Vector3(x, y, z); return t; }

	[Fact]
	public void DrapeGrassRingsThinOut()
	{
		var c = Play.Add<TEST_DrapeGrassPositions>();
		Play.Set(c, "step", 5f);
		Play.Set(c, "radius", 20f);
		// rings r = 5, 10, 15 get 3, 6 and 12 points (fall-off 0.1 up to r^1.5 = 50)
		var dots = Drawn("DrawSphere");
		// Rounding each dot's distance from the origin groups the dots by ring radius.
		var rings = dots.Select(l => Mathf.RoundToInt(Pos(l).magnitude)).GroupBy(r => r).Select(g => (g.Key, g.Count()));
		Assert.Equal(new[] { (5, 3), (10, 6), (15, 12) }, rings);
	}

	[Fact]
	public void PathPointInsertionNumbersThreeAndFive()
	{
		Play.Add<TEST_PathPointInsertion>();
		var labels = Drawn("Handles.Label");
		Assert.Equal(8, labels.Length);
		foreach (var (z, i) in new[] { (0, 0), (3, 1), (10, 2), (17, 3), (20, 4) })
			Assert.Contains(labels, l => l.Contains($"(5.00, 0.00, {z}.00) \"{i}\""));
		Assert.Contains(labels, l => l.Contains("(0.00, 0.00, 20.00) \"2\""));
	}

	/// <summary>
	/// Counts points of a 10 × 10 grid at odd coordinates -9..9 whose radius lies strictly between
	/// from and to. For example, k = 45 gives (1, -1) with r ≈ 1.41. Ring(-1, 10) drops the lower
	/// bound, since no r is negative.
	/// </summary>
	static int Ring(float from, float to) =>
		Enumerable.Range(0, 100).Count(k => { float x = -9 + 2 * (k % 10), z = -9 + 2 * (k / 10), r = Mathf.Sqrt(x * x + z * z); return r > from && r < to; });

	[Fact]
	public void PointFilterKeepsTheRing()
	{
		var c = Play.Add<TEST_PointFilter>();
		Play.Set(c, "radiusFrom", 4f);
		Play.Set(c, "radiusTo", 10f);
		// Nothing is drawn before the first Reload.
		Assert.Empty(Drawn("DrawSphere"));
		Play.Call(c, "Reload");
		Assert.Equal(Ring(4, 10), Drawn("DrawSphere").Length);
		Play.Set(c, "radiusFrom", 0f);
		Play.Call(c, "Reload");
		Assert.Equal(Ring(-1, 10), Drawn("DrawSphere").Length);
	}

	[Fact]
	public void PointOnSegInsertsWalkedPoints()
	{
		var c = Play.Add<TEST_PointOnSeg>();
		Play.Set(c, "trA", At(0, 0, 0));
		Play.Set(c, "trB", At(0, 0, 1));
		Play.Set(c, "refTr", At(1, 0, 0.5f));
		// walks 0.5 + i * 0.1 stop at the ends: 0, 0.1 .. 1 on the path, each once
		var dots = Drawn("DrawSphere");
		Assert.Equal(11, dots.Length);
		Assert.Contains(dots, l => l.Contains("(0.00, 0.00, 0.30)"));
	}

	[Fact]
	public void MPathLengthOpenAndClosed()
	{
		var c = Play.Add<TEST_MPathLength>();
		Play.Set(c, "points", new List<GameObject> { At(0, 0, 0).gameObject, At(10, 0, 0).gameObject, At(10, 0, 10).gameObject });
		var labels = Drawn("Handles.Label");
		// Open length is 10 + 10 = 20; closing adds √200 ≈ 14.14, giving 34.1.
		Assert.Contains(labels, l => l.Contains("\"L: 20.0\""));
		Assert.Contains(labels, l => l.Contains("\"closed: False\""));
		Assert.Equal(8, Drawn("DrawSphere").Length);
		Assert.Equal(2, Drawn("DrawLine").Length);
		Play.Set(c, "loop", true);
		Assert.Contains(Drawn("Handles.Label"), l => l.Contains("\"L: 34.1\""));
		Assert.Equal(11, Drawn("DrawSphere").Length);
		Assert.Equal(3, Drawn("DrawLine").Length);
	}

	[Fact]
	public void BarycWeightsAndDroppedPoint()
	{
		var c = Play.Add<TEST_Baryc>();
		Play.Set(c, "tr0", At(0, 0, 0));
		Play.Set(c, "tr1", At(10, 2, 5));
		Play.Set(c, "tr2", At(0, 4, 10));
		Play.Set(c, "refTr", At(2, 50, 4));
		var output = Play.Capture(() => Host.DrawGizmos());
		// The weights 0.5, 0.2 and 0.3 over the three corners give (2, 1.6, 4). So the reference
		// point keeps its x and z and drops from y 50 onto the triangle's plane.
		Assert.Contains("DrawSphere (2.00, 1.60, 4.00) r=1", output);
		foreach (var s in new[] { "U: 0.50", "V: 0.20", "W: 0.30" }) Assert.Contains(s, output);
	}

	[Fact]
	public void BoundsCorrOnMeshChildren()
	{
		var c = Play.Add<TEST_BoundsCorr>();
		var target = At(5, 2, 0);
		var child = At(5, 2.5f, 0);
		child.SetParent(target);
		target.localScale = 2 * Vector3.one; // the child's mesh spans y 1..5 in the world
		var mesh = new Mesh { vertices = new[] { -Vector3.one, Vector3.one } };
		child.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		Play.Set(c, "targetGO", target.gameObject);
		var output = Play.Capture(() => Host.DrawGizmos());
		Assert.Contains("DrawWireCube (0.00, 1.00, 0.00) (4.00, 4.00, 4.00)", output);
		Assert.Contains("DrawSphere (5.00, 1.00, 0.00)", output);
	}

	static MPath L(bool closed) => new MPath(new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10) }, closed);

	[Fact]
	public void PathOpenVersusClosed()
	{
		// The open L has two segments and length 20; closed, it has three segments and 20 + √200.
		Assert.Equal((2, 20f), (L(false).IterCount, L(false).length));
		Assert.Equal(3, L(true).IterCount);
		Assert.Equal(20f + Mathf.Sqrt(200), L(true).length, 3);
		var reg = L(true).GetRegularPoints(5f);
		// At a spacing of 5 over ≈34.14, seven points are expected, starting at the path origin.
		Assert.Equal(7, reg.Count);
		Assert.Equal(Vector3.zero, reg[0]);
	}

	[Fact]
	public void WalkerStopsAtOpenEndsAndWrapsClosed()
	{
		var open = new MPathWalker(L(false));
		var loop = new MPathWalker(L(true));
		// Walk clamps on the open path: 25 goes to the end and -3 to the start. With false,
		// distance counts from the far end, so 3 gives (10, 0, 7). (12, 0, 2) lies 12 along the
		// path, and -2 then gives (10, 0, 0). On the loop, length + 3 wraps to (3, 0, 0). (1, 0,
		// 0) minus 4 wraps to 3 before the end on the closing diagonal: (2.12, 0, 2.12).
		Near(new[] { new Vector3(10, 0, 10), Vector3.zero, new Vector3(10, 0, 7), new Vector3(10, 0, 0), new Vector3(3, 0, 0), new Vector3(2.12f, 0, 2.12f) },
			new[] { open.Walk(25f), open.Walk(-3f), open.Walk(3f, false), open.Walk(new Vector3(12, 0, 2), -2f), loop.Walk(loop.length + 3f), loop.Walk(new Vector3(1, 0, 0), -4f) });
	}

	[Fact]
	public void WalkAndTakeAndInsertPoint()
	{
		var open = new MPathWalker(L(false));
		// The cut runs from (10, 0, 5) back round the corner to (5, 0, 0), keeping the corner
		// point between them.
		var cut = open.WalkAndTake(open.Walk(5f, false), open.Walk(5f), false);
		Near(new[] { new Vector3(10, 0, 5), new Vector3(10, 0, 0), new Vector3(5, 0, 0) }, cut.points);
		var loop = new MPathWalker(L(true));
		// On the loop, (5, 5, 5) snaps to (5, 0, 5) on the closing edge. With true, the taken part
		// crosses the seam through the origin.
		var seam = loop.WalkAndTake(new Vector3(5, 5, 5), new Vector3(5, 0, 0), true);
		Near(new[] { new Vector3(5, 0, 5), Vector3.zero, new Vector3(5, 0, 0) }, seam.points);
		// With false, the same ends are joined the other way round, through both far corners.
		Near(new[] { new Vector3(5, 0, 5), new Vector3(10, 0, 10), new Vector3(10, 0, 0), new Vector3(5, 0, 0) }, loop.WalkAndTake(seam.First, seam.Last, false).points);

		open.InsertPoint(new Vector3(10, 0, 4));
		open.InsertPoint(new Vector3(4, 0, 0));
		open.InsertPoint(new Vector3(10, 0, 0));
		// Distances 4 and 14 are added. Inserting the existing corner at 10 adds no duplicate, and
		// the length stays 20.
		Assert.Equal(new[] { 0f, 4f, 10f, 14f, 20f }, open.pointDatas.Select(p => (float)System.Math.Round(p.dist, 3)));
		Assert.Equal(20f, open.length);
	}
}
