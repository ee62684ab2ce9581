using System;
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
	static Mesh M(string n) => new Mesh { name = n, vertices = new Vector3[3], triangles = new[] { 0, 1, 2 } };
	static Material Mat => new Material((Shader)null);
	static GameObject GO(string n, Transform parent = null, Vector3 pos = default)
	{
		var go = new GameObject(n);
		go.transform.SetParent(parent, false);
		go.transform.position = pos;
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
		cam.tag = "MainCamera";
		return cam;
	}
	static int Count(string s, string what) => Play.Lines(s).Count(l => l.Contains(what));
	static int Step(string what, float dt = 0.02f, int n = 1) => Count(Play.Capture(() => Host.Step(dt, n)), what);

	[Fact]
	public void MassDrawSwapsStandardAndInstancedCopies()
	{
		var md = Play.Add<TEST_MassDraw>();
		md.models = new List<GameObject> { Part("hull", GO("tank").transform).transform.parent.gameObject };
		md.count = 3;
		md.instMat = Mat;
		Host.EnterPlayMode();
		Assert.Equal(0, Step("mesh=hull", n: 2));
		Host.PressKey(KeyCode.J);
		Assert.Equal(2, Step("DrawMeshInstancedIndirect mesh=hull count=3", n: 2));
		Assert.All(Play.Get<List<GameObject>>(md, "stdRiggedModels"), g => Assert.False(g.activeSelf));
	}

	[Fact]
	public void DrawManagerOptimizationRefillsItsBatchWhileEnabled()
	{
		var t = Play.Add<TEST_DrawManagerOptimization>();
		t.drawData = new DrawData { mesh = M("box"), material = Mat };
		t.xCount = 4;
		t.zCount = 5;
		Host.EnterPlayMode();
		Assert.Equal(2, Step("mesh=box count=20", n: 2));
		DrawManager.active.ClearRecords();
		Assert.Equal(1, Step("mesh=box count=20"));
		t.enabled = false;
		Assert.Equal(0, Step("mesh=box"));
	}

	[Fact]
	public void DrawManagerHandlerIdsAreUniqueAcrossKinds()
	{
		Host.Reset();
		Host.EnterPlayMode();
		var dm = DrawManager.active;
		int calls = 0;
		dm.RegisterPDU(() => calls++, out int a);
		dm.RegisterPDU(() => calls += 10, out int b);
		dm.RegisterClear(() => calls += 100, out int c);
		Assert.Equal(3, new[] { a, b, c }.Distinct().Count());
		dm.UnregisterPDU(a);
		dm.UnregisterClear(a);
		Host.Step();
		dm.ClearRecords();
		Assert.Equal(110, calls);
	}

	[Fact]
	public void DrawBatchDebugKeepsInstancesInARow()
	{
		var t = Play.Add<TEST_DrawBatchDebug>();
		t.prefab = GO("p");
		t.instanceCount = 3;
		var t2 = Play.On<TEST_DrawBatchDebug_2>();
		var upr = t2.gameObject.AddComponent<UnitPartRenderer>();
		Host.EnterPlayMode();
		Host.Step();
		t.instanceCount = 1;
		Host.PressKey(KeyCode.B);
		Host.Step(0.02f, 2);
		Assert.Equal(new[] { true, false, false }, t.transform.Cast<Transform>().Select(c => c.gameObject.activeSelf));
		Assert.Equal(30f, t.transform.GetChild(2).position.x);
		Assert.Same(upr, t2.upr);
	}

	[Fact]
	public void MotionVectorPassesDrawAndShow()
	{
		var cam = Cam();
		cam.depthTextureMode = DepthTextureMode.MotionVectors;
		Play.Set(Play.On<TEST_MVinstancedMeshRenderer>(), "mesh", M("m"));
		var t = Play.On<TEST_MotionVectors>();
		t.mrNonInstanced = Part("nr");
		t.trsToMove = new List<Transform> { GO("a").transform };
		cam.gameObject.AddComponent<TEST_GetCameraMRT>().cam = cam;
		Host.EnterPlayMode();
		var o = Play.Capture(() => Host.Step(0.5f));
		Assert.Contains("Graphics.DrawMeshInstancedIndirect mesh=m count=1", o);
		Assert.Contains("CommandBuffer Motion Vectors: DrawMeshInstancedIndirect mesh=m count=1", o);
		Assert.Equal(5f, t.trsToMove[0].position.x);
		Assert.Equal(1, Count(o, "GUI.DrawTexture"));
		Host.PressKey(KeyCode.J);
		Assert.Equal(2, Step("GUI.DrawTexture"));
		var cb = Play.On<TEST_CommandBuffer>();
		Func<bool> listens = () => Camera.onPreCull.GetInvocationList().Any(d => d.Target == cb);
		Assert.True(listens());
		cb.enabled = false;
		Assert.False(listens());
	}

	[Fact]
	public void ComputeJobsWriteAndReadBack()
	{
		var app = Play.Add<TEST_CSAppend>();
		app.csScan = new ComputeShader("CSMain");
		Play.Call(app, "Prepare");
		Assert.Contains("kernel=CSMain groups=(2, 1, 1)", Play.Capture(() => Play.Call(app, "Test")));
		Assert.Equal(app.inputSequence.Count(i => i > 10), app.testCount);
		Assert.Equal(0, app.bufferCount);
		var scan = Play.On<TEST_CSScan>();
		scan.csScan = new ComputeShader("ScanInBucketExclusive", "ScanInBucketInclusive", "ScanBucketResult", "ScanAddBucketResult");
		Assert.Equal(3, Count(Play.Capture(() => Play.Call(scan, "Test")), "ComputeShader.Dispatch"));
		var w = Play.On<TEST_ComputeBufferWrite>();
		Host.EnterPlayMode();
		Host.Step();
		var read = new float[100];
		Play.Get<ComputeBuffer>(w, "buffer").GetData(read);
		Assert.Equal(Play.Get<Unity.Collections.NativeArray<float>>(w, "values").ToArray(), read);
	}

	[Fact]
	public void CullingGroupGizmosShowTheChosenBand()
	{
		Cam();
		var t = Play.On<TEST_CGGroups>();
		t.gridSize = 100f;
		t.gridStep = 10f;
		Host.EnterPlayMode();
		Host.Step();
		var pts = Play.Get<List<Vector3>>(t, "points");
		for (t.bandToDisplay = 0; t.bandToDisplay < 3; t.bandToDisplay++)
			Assert.Equal(pts.Count(p => Mathf.Max(0, Mathf.FloorToInt((p.magnitude - 5f) / 25f)) == t.bandToDisplay),
				Count(Play.Capture(() => Host.DrawGizmos()), "r=5"));
	}

	[Fact]
	public void ParticlesGoOffOverTheGridEveryTenthSecond()
	{
		var bpe = Play.Add<BatchedParticleEmitter>();
		bpe.mesh = M("puff");
		bpe.material = Mat;
		Play.On<TEST_BatchedParticleEmitter>().psysPrefab = bpe.gameObject;
		var s = Play.On<TEST_BatchedParticlesSpawn>();
		s.psysPrefab = GO("fx");
		Host.EnterPlayMode();
		Host.Step(0.1f, 50);
		Assert.Equal(0, s.transform.childCount);
		var o = Play.Capture(() => Host.Step(0.1f, 10));
		Assert.InRange(s.transform.childCount, 9, 10);
		Assert.Contains("mesh=puff count=" + s.transform.childCount, o);
	}

	static Animator Soldier<T>() where T : Component
	{
		var a = Play.Add<Animator>();
		a.parameters = new[] { new AnimatorControllerParameter { name = "fw" }, new AnimatorControllerParameter { name = "rt" } };
		a.states = new List<string> { "Base.Crouch", "Base.Stand" };
		a.gameObject.AddComponent<T>();
		Host.EnterPlayMode();
		Host.Step();
		return a;
	}

	[Fact]
	public void SoldierAnimPlaysStatesAndRampsFloats()
	{
		var a = Soldier<TEST_SoldierAnim>();
		Host.PressKey(KeyCode.I);
		Host.HoldKey(KeyCode.UpArrow);
		Host.HoldKey(KeyCode.LeftArrow);
		Host.Step(0.25f, 2);
		Assert.Equal(Animator.StringToHash("Base.Stand"), a.GetCurrentAnimatorStateInfo(0).fullPathHash);
		Assert.Equal(0.5f, a.GetFloat("fw"));
		Host.Step(0.25f, 8);
		Assert.Equal(-1f, a.GetFloat("rt"));
		Assert.Contains("\"Forward: 1.0\"", Play.Capture(() => Host.DrawGizmos()));
	}

	[Fact]
	public void SoldierWalksAndComesBack()
	{
		var a = Soldier<TEST_SoldierAnimSpeed>();
		Host.Step(1f, 10);
		Assert.Equal(17.034f, a.transform.position.z, 3);
		Host.Step(1f, 21);
		Assert.Equal(1.7f, a.transform.position.z, 3);
		Host.PressKey(KeyCode.J);
		Host.Step(0.02f);
		Assert.Equal(0.034f, a.transform.position.z, 3);
		var bake = Play.Add<TEST_AnimBake>();
		bake.avatar = new Avatar { name = "soldierAvatar" };
		Assert.Contains("soldierAvatar", Play.Capture(bake.Test));
	}

	[Fact]
	public void ModelPartFinderFindsTheRiggedParts()
	{
		var f = Play.Add<TEST_ModelPartFinder>();
		f.visualRig = ScriptableObject.CreateInstance<UnitHeloMPSVisualRig>();
		foreach (var (n, p) in new[] { ("rotor", eModelPartType.MAIN_ROTOR), ("gun", eModelPartType.GUN) })
			f.visualRig.partBindings.Add(new UnitMPSVisualRig.PartBinding { nodeName = n, partType = p });
		f.model = GO("helo");
		foreach (var n in new[] { "Rotor", "Gun_L", "Gun_R", "Skid" }) GO(n, f.model.transform);
		f.query = new ModelPartQuery { partType = eModelPartType.GUN };
		Play.Call(f, "RigModel");
		Assert.Contains("no TAIL_ROTOR part", Play.Capture(() => Play.Call(f, "RigModel")));
		Play.Call(f, "TryFind");
		Assert.Equal(new[] { "Gun_L", "Gun_R" }, f.results.Select(g => g.name));
		Assert.All(f.results, g => Assert.Same(f.transform, g.transform.parent.parent));
		f.query.index = 1;
		Play.Call(f, "TryFind");
		Assert.Equal("Gun_R", f.results.Single().name);
	}

	[Fact]
	public void NavModifierDropsPointsAroundAWall()
	{
		var t = Play.Add<TEST_NavRaycastModifier>();
		t.pathfinder = Play.On<UNavPathfinder>();
		t.pathfinder.obstacles.Add(new Bounds(Vector3.zero, new Vector3(4, 4, 40)));
		t.pointA = GO("a", null, new Vector3(-30, 0, 0));
		t.pointB = GO("b", null, new Vector3(30, 0, 0));
		var lines = Play.Lines(Play.Capture(() => Host.DrawGizmos())).Where(l => l.StartsWith("Gizmos.DrawLine"));
		Assert.Equal(7, lines.Count(l => l.EndsWith(Color.white.ToString())));
		var green = lines.Where(l => l.EndsWith(Color.green.ToString())).ToList();
		Assert.Equal(3, green.Count);
		Assert.Contains("(-3.00, 0.00, 21.00) (3.00, 0.00, 21.00)", green[1]);
	}
}
