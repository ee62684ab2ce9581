/*
 * Builds meshes through the meshing and map test components and checks their geometry: summed
 * areas, vertex positions, vertex alpha, and counts of gizmo lines and labels. Sq, P and Tri
 * supply input shapes and Area measures the output. Most tests set inspector fields, call a method
 * by name through Play.Call, then read the meshes left in the scene or the gizmo text captured
 * from Host.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen;
using meldefen.Mapping;
using meldefen.Mapping.Markup.MapPaths;
using meldefen.Mapping.PropAreaConstruction;
using meldefen.Mapping.TerrainRendering;
using meldefen.Math3d;
using meldefen.Meshing;
using meldefen.Regiments;
using meldefen.Regiments.GUI.WorldGUI;
using UnityEngine;
using Xunit;

public class MeshingTests
{
	/// <summary>
	/// Corners run (a, b), (c, b), (c, d), (a, d) in x and z at height 0; Sq(0, 0, 20, 10) is a 20
	/// by 10 rectangle from the origin.
	/// </summary>
	static List<Vector3> Sq(float a, float b, float c, float d) => new[] { (a, b), (c, b), (c, d), (a, d) }.Select(p => new Vector3(p.Item1, 0, p.Item2)).ToList();
	static MPath P(float a, float b, float c, float d) => new MPath(Sq(a, b, c, d), true);
	/// <summary>
	/// Tri(1) differs from Tri() only in the height of its first two vertices; the third stays at
	/// height 4.
	/// </summary>
	static Mesh Tri(float y = 0) => new Mesh { vertices = new[] { new Vector3(0, y, 0), new Vector3(1, y, 0), new Vector3(0, 4, 1) }, triangles = new[] { 0, 1, 2 } };
	/// <summary>
	/// Zero on a 3-unit grid through 0.5 and -2.5: Grid(0.5) = Repeat(100.5, 3) - 1.5 = 1.5 - 1.5 =
	/// 0.
	/// </summary>
	static float Grid(float x) => Mathf.Repeat(x + 100, 3) - 1.5f;
	static string[] Gizmos(GameObject sel = null) => Play.Lines(Play.Capture(() => Host.DrawGizmos(sel)));
	static string[] Labels(GameObject sel = null) => Gizmos(sel).Where(l => l.StartsWith("Handles.Label")).Select(l => l.Split('"')[1]).ToArray();

	static float Area(Mesh m)
	{
		var v = m.vertices; var t = m.triangles; float a = 0;
		// The cross product's y is twice the signed area on the xz plane, positive for triangles
		// running clockwise seen from above with x right and z up, so reversed triangles subtract.
		for (int i = 0; i < t.Length; i += 3) a += Vector3.Cross(v[t[i + 1]] - v[t[i]], v[t[i + 2]] - v[t[i]]).y / 2;
		return a;
	}

	static Transform FieldCut(float centerX, float step, int iterations)
	{
		var fc = Play.Add<TEST_FieldCut>();
		foreach (var rings in new[] { new[] { Sq(0, 0, 100, 100), Sq(40, 40, 60, 60) }, new[] { Sq(120, 0, 200, 100) } })
		{
			var hill = new GameObject("hill").AddComponent<HillArea>().transform;
			foreach (var r in rings) { var p = Play.On<MapClosedPath>(); p.controlPoints = r; p.transform.SetParent(hill); }
		}
		(fc.side, fc.blendStep, fc.iterations) = (160, step, iterations);
		(fc.refPoint, fc.meshFolder) = (new GameObject("ref") { transform = { position = new Vector3(centerX, 0, 50) } }, new GameObject("folder"));
		// UpdateMesh runs twice; the two children found afterwards show the second pass's meshes
		// take the place of the first's.
		Play.Call(fc, "UpdateMesh");
		Play.Call(fc, "UpdateMesh");
		return fc.meshFolder.transform;
	}

	[Theory]
	[InlineData(-5f, 2, 13600f)] [InlineData(0f, 2, 13600f)] [InlineData(5f, 0, 13600f)] [InlineData(5f, 2, 9900f)]
	public void FieldCut_MeshesEachPartInHills(float step, int iterations, float area)
	{
		// A 160-unit square round (80, 50) spans x 0 to 160 and z -30 to 130: it covers the first
		// hill, 100 × 100 less the 20 × 20 hole = 9600, and the first 40 units of the second, 40 ×
		// 100 = 4000, for 13600 in one mesh per hill.
		var folder = FieldCut(80, step, iterations);
		Assert.Equal(2, folder.childCount);
		var meshes = folder.Cast<Transform>().Select(t => t.GetComponent<MeshFilter>().sharedMesh).ToList();
		Assert.Equal(area, meshes.Sum(Area), 0);
		var alpha = meshes.SelectMany(m => m.colors).Select(c => c.a).ToList();
		// With no blend, from a zero step or zero iterations, every alpha is 1; a negative step
		// brings the lowest alpha to 0, a positive one to 0.5.
		Assert.Equal(step * iterations == 0 ? 1 : step < 0 ? 0 : .5f, alpha.Min(), 3);
		Assert.Equal(1, alpha.Max());
		Assert.Equal(step * iterations != 0, alpha.Any(x => Mathf.Abs(x - .5f) < .01f));
		var lines = Gizmos();
		Assert.Equal(4, lines.Count(l => l.Contains("RGBA(1.000, 0.000, 0.000")));
		// Besides the four red lines, one gizmo line per triangle index, which is one per triangle
		// edge.
		Assert.Equal(meshes.Sum(m => m.triangles.Length), lines.Count(l => l.StartsWith("Gizmos.DrawLine")) - 4);
	}

	[Fact]
	public void FieldCut_OffHillsMakesNothing() => Assert.Equal(0, FieldCut(400, -5, 1).childCount);

	[Fact]
	public void DeploymentZone_Aligned()
	{
		var dz = Play.Add<TEST_DeploymentZoneVisu>();
		// Two samples per axis, 0 on one x side and 100 on the other and the same along z, so
		// height rises with x only.
		var map = Play.On<MapInfo>();
		(map.heightmapResolution, map.heights) = (2, new[] { 0f, 100, 0, 100 });
		dz.radius = 50;
		Play.Call(dz, "Generate");
		Play.Call(dz, "Generate");
		// Generating twice still leaves a single child.
		Assert.Equal(1, dz.transform.childCount);
		var go = dz.transform.GetChild(0).gameObject;
		var mesh = go.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal((int)eLayerInUnity.DeploymentArea, go.layer);
		Assert.Same(mesh, go.GetComponent<MeshCollider>().sharedMesh);
		// Every vertex lies on the ground's slope, y = 50 + x / 10, and the mesh covers a disc of
		// radius 50, π × 50².
		Assert.All(mesh.vertices, v => Assert.Equal(50 + v.x / 10, v.y, 3));
		Assert.Equal(Mathf.PI * 2500, Area(mesh), 10.0);
		Assert.Equal(new[] { 0, 1f }, new[] { mesh.colors.Min(c => c.a), mesh.colors.Max(c => c.a) });
	}

	[Fact]
	public void IndirectOverdraw_GridTrees()
	{
		var io = Play.Add<TEST_IndirectOverdraw>();
		io.treeParameter = ScriptableObject.CreateInstance<LODPropParameters>();
		io.treeParameter.lodMeshes = new[] { Tri(), Tri() };
		io.ampTreeParameters = ScriptableObject.CreateInstance<AmpTreeParameters>();
		io.ConstructTrees();
		io.ConstructTreeImpostorsOnly();

		var verts = io.transform.GetChild(0).GetComponentsInChildren<MeshFilter>().Where(f => f.name.EndsWith("LOD0"))
			.SelectMany(f => f.sharedMesh.vertices.Select(v => f.transform.TransformPoint(v))).ToList();
		// 67 by 67 trees, each contributing the three vertices of its LOD0 triangle.
		Assert.Equal(67 * 67 * 3, verts.Count);
		for (int i = 0; i < verts.Count; i += 3)
		{
			// A tree's first vertex, its local origin, sits on the grid in x; the second is 1 unit
			// away along x or z, whichever way the tree is turned.
			Assert.Equal(0, Grid(verts[i].x), 2);
			Assert.Equal(1, Mathf.Abs(verts[i + 1].x - verts[i].x) + Mathf.Abs(verts[i + 1].z - verts[i].z), 3);
		}

		var m = io.transform.GetChild(1).GetComponentsInChildren<IndirectChunk>().SelectMany(c => c.instances).ToList();
		Assert.Equal(67 * 67, m.Count);
		var turns = m.Select(x => Mathf.RoundToInt(x.rotation.eulerAngles.y)).Distinct().OrderBy(a => a);
		// Instances turn only in right angles, and all four occur.
		Assert.Equal(new[] { 0, 90, 180, 270 }, turns);
	}

	[Fact]
	public void MeshEquality_EqualDifferentUnset()
	{
		var t = Play.Add<TEST_MeshEquality>();
		Assert.Equal("--", Play.Call(t, "IsEqual"));
		GameObject Go(Mesh m) { var g = new GameObject(); g.AddComponent<MeshFilter>().sharedMesh = m; return g; }
		(t.goA, t.goB) = (Go(Tri()), Go(Tri()));
		Assert.Equal("Equals: True", Play.Call(t, "IsEqual"));
		t.goB = Go(Tri(1));
		Assert.Equal("Equals: False", Play.Call(t, "IsEqual"));
	}

	[Fact]
	public void RelHeight_SMRCombine_UVDebugger()
	{
		var rh = Play.Add<TEST_RelHeight>();
		rh._mesh = Tri();
		Play.Call(rh, "BakeNormalizedMesh");
		// Normalising height over the mesh's span from 0 to 4 puts the two base vertices at 0 and
		// the apex at 1.
		Assert.Equal(new[] { 0, 0, 1f }, rh.processedMesh.uv4.Select(u => u.x));

		var smr = Play.On<TEST_SMRCombine>();
		var src = new[] { Play.On<SkinnedMeshRenderer>(), Play.On<SkinnedMeshRenderer>() };
		(src[0].sharedMesh, src[1].sharedMesh) = (Tri(), Tri(2));
		smr.sourceSMRs = src.ToList();
		smr.resultSMR = Play.On<SkinnedMeshRenderer>();
		smr.Combine();
		// Two 3-vertex meshes combine into 6 vertices, and the source meshes are left without uv4.
		Assert.Equal(6, smr.resultSMR.sharedMesh.vertexCount);
		Assert.Empty(src[0].sharedMesh.uv4);

		var uvd = Play.On<TEST_UVOrientationDebugger>();
		var mesh = Tri();
		mesh.uv = new[] { Vector2.zero, Vector2.zero, Vector2.one };
		mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up };
		uvd.gameObject.AddComponent<MeshFilter>().sharedMesh = mesh;
		// The triangle index array's 3 entries are what is reported as the tris count.
		Assert.Equal(new[] { "Vertex count:3", "Tris count:3", "UV count:3" }, Play.Lines(Play.Capture(uvd.PrintMeshInfo)));
		// The selected object's labels are a marker followed by each vertex index.
		Assert.Equal(new[] { "+", "0", "1", "2" }, Labels(uvd.gameObject));
	}

	[Theory]
	[InlineData(MeshUtilities.eAxisSizeMethod.Independent, "(1.0, 1.0)")]
	[InlineData(MeshUtilities.eAxisSizeMethod.Larger, "(1.0, 0.5)")]
	[InlineData(MeshUtilities.eAxisSizeMethod.Smaller, "(2.0, 1.0)")]
	public void UVbyBounds_LabelsEachPoint(MeshUtilities.eAxisSizeMethod method, string far)
	{
		var t = Play.Add<TEST_UVbyBounds>();
		t.path = Play.On<MapClosedPath>();
		t.path.controlPoints = Sq(0, 0, 20, 10);
		t.method = method;
		// Labels 0 and 2 are the first and third corners of the 20 by 10 rectangle, (0, 0) and
		// (20, 10); the far corner's UV is 20 and 10 each over its own axis size, both over the
		// larger 20, or both over the smaller 10.
		Assert.Equal(new[] { "(0.0, 0.0)", far }, Labels().Where((l, i) => i % 2 == 0));
	}

	[Fact]
	public void Offsets_AndTriangulation_KeepTheShape()
	{
		var so = new ShapeOffset(3);
		so.AddShape(new MShape(P(0, 0, 100, 100), new List<MPath> { P(40, 40, 44, 44) }));
		so.Execute();
		Assert.Single(so.results_ClosedPaths);
		// A positive amount shrinks: 5 from each side of an 8-unit square leaves nothing, while -5
		// grows it out to x = -5.
		Assert.Empty(ClipperLibHelpers.Offset(P(0, 0, 8, 8), 5));
		Assert.Equal(-5, ClipperLibHelpers.Offset(P(0, 0, 8, 8), -5).Single().boundaryPath.points.Min(p => p.x), 3);

		var geo = new TriangleNETGeometry();
		geo.AddMPath(P(0, 0, 100, 100));
		geo.AddMPath(P(20, 20, 40, 40), true);
		geo.AddMPaths(new List<MPath> { P(5, 5, 95, 95), P(15, 15, 45, 45) });
		geo.Generate();
		var mesh = geo.GetMeshData().ReconstructUnityMesh().Single();
		// 10000 for the outer square less 400 for the 20 × 20 path added with true as a hole.
		Assert.Equal(9600, Area(mesh), 1);
		var v = mesh.vertices; var t = mesh.triangles;
		for (int i = 0; i < t.Length; i += 3)
		{
			var c = (v[t[i]] + v[t[i + 1]] + v[t[i + 2]]) / 3;
			// No triangle's centroid falls inside the hole.
			Assert.False(c.x > 20 && c.x < 40 && c.z > 20 && c.z < 40);
		}
		// Corners of the extra paths, such as (15, 45), end up as mesh vertices.
		Assert.Contains(new Vector3(15, 0, 45), v);
	}
}
