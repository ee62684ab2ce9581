/*
 * Runs the rendering test components and counts the lines Host prints for draw calls, gizmos and
 * GUI calls, to check instanced drawing, draw managers, motion vectors, compute shaders, culling
 * bands, particles, soldier animation, model parts and nav modifiers. Step runs 0.02-second frames
 * and counts output lines containing a text. Cam resets the scene before adding a camera tagged
 * MainCamera, so callers build their objects after it.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen.Regiments;
using meldefen.Regiments.GFX;
using meldefen.Regiments.InstancedDrawers;
using meldefen.Regiments.Navigation;
using meldefen.Regiments.Platoons.Dismounts;
using meldefen.Regiments.Units.Rigging;
using UnityEngine;
using Xunit;

public class RenderingTests
{
	/// <summary>
	/// Three vertices all at the origin and one triangle; only the name matters to the draw-line
	/// checks.
	/// </summary>
	static Mesh M(string n) => new Mesh { name = n, vertices = new Vector3[3], triangles = new[] { 0, 1, 2 } };
	static Material Mat => new Material((Shader)null);
	static GameObject GO(string n, Transform parent = null, float x = 0)
	{
		var go = new GameObject(n);
		go.transform.SetParent(parent);
		go.transform.position = new Vector3(x, 0, 0);
		return go;
	}
	static MeshRenderer Part(string n, Transform parent = null)
	{
		var go = GO(n, parent);
		go.AddComponent<MeshFilter>().sharedMesh = M(n);
		return go.AddComponent<MeshRenderer>();
	}
	static Camera Cam()
	{
		Host.Reset();
		var cam = GO("cam").AddComponent<Camera>();
		// Tagged so lookups of the main camera find it.
		cam.tag = "MainCamera";
		return cam;
	}
	static int Count(string s, string what) => Play.Lines(s).Count(l => l.Contains(what));
	/// <summary>
	/// Output from all n frames is counted together, so one draw per frame over two frames counts
	/// 2.
	/// </summary>
	static int Step(string what, int n = 1) => Count(Play.Capture(() => Host.Step(0.02f, n)), what);

	[Fact]
	public void MassDrawSwapsCopies()
	{
		var md = Play.Add<TEST_MassDraw>();
		md.models = new List<GameObject> { Part("hull", GO("tank").transform).transform.parent.gameObject };
		md.count = 3;
		md.instMat = Mat;
		Host.EnterPlayMode();
		Assert.Equal(0, Step("mesh=hull", 2));
		Host.PressKey(KeyCode.J);
		// After J the three copies are drawn in one instanced call per frame, and the standard
		// rigged copies are switched off.
		Assert.Equal(2, Step("mesh=hull count=3", 2));
		Assert.All(Play.Get<List<GameObject>>(md, "stdRiggedModels"), g => Assert.False(g.activeSelf));
	}

	[Fact]
	public void DrawManagerOptimizationAndHandlerIds()
	{
		var t = Play.Add<TEST_DrawManagerOptimization>();
		t.drawData = new DrawData { mesh = M("box"), material = Mat };
		t.xCount = 4;
		t.zCount = 5;
		Host.EnterPlayMode();
		// A 4 by 5 grid, 20 instances, drawn in one call per frame.
		Assert.Equal(2, Step("mesh=box count=20", 2));
		var dm = DrawManager.active;
		int calls = 0;
		// The id comes back through the out parameter and is used below to remove the first
		// handler.
		dm.RegisterPDU(() => calls++, out int a);
		dm.RegisterPDU(() => calls += 10, out _);
		dm.RegisterClear(() => calls += 100, out _);
		dm.UnregisterPDU(a);
		dm.UnregisterClear(a);
		meldefen.Regiments.SceneManagement.MapLoadingController.active.LoadMap(null, null, null);
		Assert.Equal(3, Step("mesh=box count=20", 3));
		// Three frames with only the second PDU handler left add 30, and the clear handler adds
		// 100 once, so removing id a from the clear list left it in place.
		Assert.Equal(130, calls);
		meldefen.Regiments.SceneManagement.MapLoadingController.active.LoadMap(null, null, null);
		Assert.Equal(3, Step("mesh=box count=20", 3));
		int objects = Object.FindObjectsOfType<Transform>().Length;
		t.enabled = false;
		Assert.Equal(0, Step("mesh=box"));
		t.enabled = true;
		// Disabling stops all drawing; enabling again creates no new objects.
		Assert.Equal(objects, Object.FindObjectsOfType<Transform>().Length);
	}

	[Fact]
	public void DrawBatchDebugKeepsARow()
	{
		var t = Play.Add<TEST_DrawBatchDebug>();
		t.prefab = GO("p");
		t.instanceCount = 3;
		var t2 = Play.On<TEST_DrawBatchDebug_2>();
		t2.gameObject.AddComponent<UnitPartRenderer>();
		Host.EnterPlayMode();
		Host.Step();
		// Lowering the count after the first frame deactivates the spare copies but keeps them.
		t.instanceCount = 1;
		Host.Step();
		Assert.Equal(new[] { true, false, false }, t.transform.Cast<Transform>().Select(c => c.gameObject.activeSelf));
		// The third copy keeps its place in the row at x = 30.
		Assert.Equal(30f, t.transform.GetChild(2).position.x);
		Assert.NotNull(t2.upr);
	}

	[Fact]
	public void MotionVectorsAndCameraHooks()
	{
		var cam = Cam();
		cam.depthTextureMode = DepthTextureMode.MotionVectors;
		// Set through Play.Set so OnValidate runs with the mesh already assigned.
		Play.Set(Play.On<TEST_MVinstancedMeshRenderer>(), "mesh", M("m"));
		var t = Play.On<TEST_MotionVectors>();
		t.mrNonInstanced = Part("nr");
		t.trsToMove = new List<Transform> { t.mrNonInstanced.transform };
		cam.gameObject.AddComponent<TEST_GetCameraMRT>().cam = cam;
		Host.EnterPlayMode();
		var o = Play.Capture(() => Host.Step(0.5f));
		// One 0.5-second frame issues two indirect draws of the single instance.
		Assert.Equal(2, Count(o, "Indirect mesh=m count=1"));
		Assert.Equal(5f, t.trsToMove[0].position.x);
		Assert.Equal(1, Count(o, "GUI.DrawTexture"));
		Host.PressKey(KeyCode.J);
		Assert.Equal(2, Step("GUI.DrawTexture"));
		var mpb = new MaterialPropertyBlock();
		t.mrNonInstanced.GetPropertyBlock(mpb);
		// After the frame, the previous model matrix in the renderer's property block holds the
		// moved x of 5.
		Assert.Equal(5f, mpb.GetMatrix("_PreviousM").m03);
		var cb = Play.On<TEST_CommandBuffer>();
		bool Listens() => Camera.onPreCull?.GetInvocationList().Any(d => d.Target == (object)cb) == true;
		// The command buffer test is hooked into Camera.onPreCull while enabled and unhooked when
		// disabled.
		Assert.True(Listens());
		cb.enabled = false;
		Assert.False(Listens());
	}

	[Fact]
	public void ComputeJobsReadBack()
	{
		var app = Play.Add<TEST_CSAppend>();
		app.csScan = new ComputeShader("CSMain");
		Play.Call(app, "Prepare");
		// The kernel is dispatched in 2 × 1 × 1 groups, and the count read back matches the inputs
		// above 10.
		Assert.Contains("kernel=CSMain groups=(2, 1, 1)", Play.Capture(() => Play.Call(app, "Test")));
		Assert.Equal(app.inputSequence.Count(i => i > 10), app.testCount);
		var scan = Play.On<TEST_CSScan>();
		scan.csScan = new ComputeShader("ScanInBucketExclusive", "ScanInBucketInclusive", "ScanBucketResult", "ScanAddBucketResult");
		// Four kernels, three dispatches.
		Assert.Equal(3, Count(Play.Capture(() => Play.Call(scan, "Test")), "ComputeShader.Dispatch"));
		var w = Play.On<TEST_ComputeBufferWrite>();
		Host.EnterPlayMode();
		Host.Step();
		var read = new float[100];
		Play.Get<ComputeBuffer>(w, "buffer").GetData(read);
		// What the GPU buffer holds after one frame equals the values array written to it.
		Assert.Equal(Play.Get<Unity.Collections.NativeArray<float>>(w, "values"), read);
	}

	[Fact]
	public void CullingBandsInGizmos()
	{
		// c is the camera position, assigned in the same expression.
		var c = Cam().transform.position = new Vector3(30, 0, 0);
		var t = Play.On<TEST_CGGroups>();
		Host.EnterPlayMode();
		Host.Step();
		var pts = Play.Get<List<Vector3>>(t, "points");
		// A point's band is its distance from the camera less the 2.5 radius, over 25, floored and
		// kept at least 0: a point 30 away falls in band floor(27.5 / 25) = 1.
		for (t.bandToDisplay = 0; t.bandToDisplay < 3; t.bandToDisplay++)
			Assert.Equal(pts.Count(p => Mathf.Max(0, Mathf.FloorToInt(((p - c).magnitude - 2.5f) / 25f)) == t.bandToDisplay),
				Count(Play.Capture(() => Host.DrawGizmos()), "r=2.5"));
	}

	[Fact]
	public void ParticlesEveryTenthSecond()
	{
		var bpe = Play.Add<BatchedParticleEmitter>();
		bpe.mesh = M("puff");
		bpe.material = Mat;
		Play.On<TEST_BatchedParticleEmitter>().psysPrefab = bpe.gameObject;
		var s = Play.On<TEST_BatchedParticlesSpawn>();
		s.psysPrefab = GO("fx");
		Host.EnterPlayMode();
		Host.Step(0.1f, 50);
		// Five seconds in, nothing has spawned under the spawner yet.
		Assert.Equal(0, s.transform.childCount);
		var o = Play.Capture(() => Host.Step(0.1f, 10));
		// The next second yields nine or ten effects, about one per tenth of a second.
		Assert.InRange(s.transform.childCount, 9, 10);
		// The batched emitter draws all of them in one call whose count matches.
		Assert.Contains("puff count=" + s.transform.childCount, o);
	}

	[Fact]
	public void SoldierPlaysRampsAndWalks()
	{
		var a = Play.Add<Animator>();
		a.parameters = new[] { new AnimatorControllerParameter { name = "fw" }, new AnimatorControllerParameter { name = "rt" } };
		a.states = new List<string> { "Base.Crouch", "Base.Stand" };
		a.gameObject.AddComponent<TEST_SoldierAnim>();
		a.gameObject.AddComponent<TEST_SoldierAnimSpeed>();
		Host.EnterPlayMode();
		Host.PressKey(KeyCode.I);
		Host.HoldKey(KeyCode.LeftArrow);
		Host.Step(0.25f, 2);
		Assert.Equal(Animator.StringToHash("Base.Stand"), a.GetCurrentAnimatorStateInfo(0).fullPathHash);
		Assert.Equal(-0.5f, a.GetFloat("rt"));
		Host.Step(1f, 30);
		Assert.Equal(1.7f, a.transform.position.z, 3);
		var labels = Play.Capture(() => Host.DrawGizmos());
		Assert.Contains("\"Right: -1.0\"", labels);
		// The second component of each label's offset, in drawing order.
		Assert.Equal(new[] { -64f, -52f, -40f, -30f, -20f, -10f }, Play.Lines(labels).Where(l => l.StartsWith("Handles.Label")).Select(l => float.Parse(l.Split("offset=(")[1].Split(", ")[1].TrimEnd(')'))));
		Host.PressKey(KeyCode.J);
		Host.Step(0.02f);
		Assert.Equal(0.034f, a.transform.position.z, 3);
		var bake = Play.Add<TEST_AnimBake>();
		bake.avatar = new Avatar { name = "soldierAvatar" };
		Assert.Contains("soldierAvatar", Play.Capture(bake.Test));
	}

	[Fact]
	public void ModelPartFinderFindsParts()
	{
		var f = Play.Add<TEST_ModelPartFinder>();
		f.visualRig = ScriptableObject.CreateInstance<UnitHeloMPSVisualRig>();
		f.visualRig.partBindings.Add(new UnitMPSVisualRig.PartBinding { nodeName = "gun", partType = eModelPartType.GUN });
		f.model = GO("helo");
		foreach (var n in new[] { "Gun_L", "Gun_R", "Skid" }) GO(n, f.model.transform);
		f.query = new ModelPartQuery { partType = eModelPartType.GUN };
		Play.Call(f, "RigModel");
		// A second rig reports the helicopter part it could not find.
		Assert.Contains("no TAIL_ROTOR part", Play.Capture(() => Play.Call(f, "RigModel")));
		Play.Call(f, "TryFind");
		// The "gun" binding matches Gun_L and Gun_R and skips Skid.
		Assert.Equal(new[] { "Gun_L", "Gun_R" }, f.results.Select(g => g.name));
		// The found parts sit two levels under the finder.
		Assert.All(f.results, g => Assert.Same(f.transform, g.transform.parent.parent));
	}

	[Fact]
	public void NavModifierDropsPoints()
	{
		var t = Play.Add<TEST_NavRaycastModifier>();
		t.pathfinder = Play.On<UNavPathfinder>();
		// The box spans x -2 to 2 and z -20 to 20, across the straight line between the points at
		// x = -30 and 30.
		t.pathfinder.obstacles.Add(new Bounds(Vector3.zero, new Vector3(4, 4, 40)));
		t.pointA = GO("a", null, -30);
		t.pointB = GO("b", null, 30);
		var lines = Play.Lines(Play.Capture(() => Host.DrawGizmos())).Where(l => l.StartsWith("Gizmos.DrawLine")).ToList();
		Assert.Equal(7, lines.Count(l => l.EndsWith(Color.white.ToString())));
		// [16..] drops the "Gizmos.DrawLine " prefix; the ninth line is green and crosses at z =
		// 21, one unit past the obstacle's end at z = 20, from x = -3 to 3.
		Assert.Equal("(-3.00, 0.00, 21.00) (3.00, 0.00, 21.00) " + Color.green, lines[8][16..]);
	}
}
