using System.Linq;
using meldefen;
using meldefen.Regiments;
using meldefen.Regiments.SceneManagement;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class CoreTests
{
	[Fact]
	public void InspectorMethodsPrintWhatTheyCompute()
	{
		Assert.Equal(new[] { "0 - True", "1 - False", "2 - True" }, Play.Lines(Play.Capture(() => Play.Call(Play.Add<TEST_Bitwise>(), "Test"))));
		var size = Play.Add<TEST_DataSize>();
		Play.Set(size, "size", 64);
		// With size set to 64, the printed result must be 4096 (64 × 64).
		Assert.Equal("4096", Play.Capture(() => Play.Call(size, "FillData")).Trim());
		var light = Play.Add<TEST_LinearLight>();
		// The flag is read before toggling, so the expected text is the negation of whatever value
		// earlier code left behind.
		bool before = GraphicsSettings.lightsUseLinearIntensity;
		Assert.Contains("Linear Intensity: " + !before, Play.Capture(() => Play.Call(light, "Toggle")));
	}

	[Theory]
	[InlineData(false, "DEBUG: AWAKE RECEIVED", "DEBUG: DISABLE RECEIVED")]
	[InlineData(true, "--DEBUG: Main Scene Awake", "--DEBUG: Main Scene Disable")]
	public void AwakeCallsReportBothWays(bool alt, string awake, string disable)
	{
		var c = Play.Add<TEST_AwakeCalls>();
		c.altReporting = alt;
		// The awake line appears on entering play mode, and the disable line appears on
		// deactivating the object; alt switches which wording is expected.
		Assert.Equal(awake, Play.Capture(Host.EnterPlayMode).Trim());
		Assert.Equal(disable, Play.Capture(() => c.gameObject.SetActive(false)).Trim());
	}

	[Fact]
	public void UpdateDrivenScriptsWork()
	{
		var lerp = Play.Add<TEST_InverseLerp>();
		lerp.val = 1.7f;
		var mc = Play.On<TEST_MatrixCopy>();
		mc.count = 10;
		var mc2 = Play.On<TEST_MatrixCopy>();
		mc2.count = 10;
		mc2.altMode = true;
		var rot = Play.On<TEST_RotateAroundPivot>();
		rot.pivot = new GameObject("pivot").transform;
		rot.go = new GameObject("go").transform;
		rot.go.position = new Vector3(10, 0, 0);
		Host.EnterPlayMode();
		Host.Step(1f, 2);
		Assert.Equal(1f, lerp.result);
		// The alt mode is expected to produce a zero-scale TRS at (1, 1, 1) in its last slot, and
		// the plain mode the same matrix.
		Assert.Equal(Matrix4x4.TRS(Vector3.one, Quaternion.identity, Vector3.zero), Play.Get<Matrix4x4[]>(mc2, "matrices")[9]);
		Assert.Equal(Play.Get<Matrix4x4[]>(mc, "matrices")[9], Play.Get<Matrix4x4[]>(mc2, "matrices")[9]);
		// The object starts 10 units along +x around the pivot at the origin and must end mirrored
		// at (-10, 0, 0), within 1e-3.
		Assert.True(Vector3.Distance(new Vector3(-10, 0, 0), rot.go.position) < 1e-3f);
	}

	[Fact]
	public void TransformsJobsReadAndRotate()
	{
		var gp = Play.Add<TEST_GetPosition>();
		var parent = new GameObject("p").transform;
		parent.position = new Vector3(0, 10, 0);
		gp.target = new GameObject("t").transform;
		gp.target.SetParent(parent);
		gp.target.localPosition = new Vector3(2, 4, 6);
		gp.target.localScale = new Vector3(2, 2, 2);
		Play.Call(gp, "UpdateValues");
		// A local position of (2, 4, 6) under scale 2 is expected as (1, 2, 3). World (2, 14, 6),
		// after the parent's +10 in y, is expected halved as (1, 7, 3).
		Assert.Equal(new Vector3(1, 2, 3), gp.localPos);
		Assert.Equal(new Vector3(1, 7, 3), gp.worldPos);

		var pr = Play.Add<TEST_PartRotation>();
		pr.transform.localRotation = Quaternion.Euler(30, 0, 0);
		Play.Call(pr, "GrabInitRot");
		pr.rotationY = 90;
		Play.Call(pr, "OnValChanged");
		// A 90° y-rotation on top of the grabbed 30° x-tilt must turn forward onto the tilted
		// right axis.
		Assert.True(Vector3.Distance(Quaternion.Euler(30, 0, 0) * Vector3.right, pr.transform.forward) < 1e-4f);

		var rp = Play.Add<TEST_ReparentCallback>();
		Assert.Equal("ParentChanged", Play.Capture(() => rp.transform.SetParent(new GameObject("p").transform)).Trim());
	}

	[Fact]
	public void TimingJobsPrintTheirMeasures()
	{
		var faa = Play.Add<TEST_FastAccessArray>();
		faa.length = 50;
		Host.EnterPlayMode();
		string[] lines = Play.Lines(Play.Capture(() => Play.Call(faa, "Walk")));
		Assert.Matches(@"^FAA: [\d.]+ ms$", lines[0]);
		Assert.Matches(@"^EvList: [\d.]+ ms$", lines[1]);
		// The third line is the count, twice the length of 50.
		Assert.Equal("100", lines[2]);

		foreach (var (job, method, labels) in new (System.Type, string, string[])[] {
			(typeof(TEST_ListRemoval), "Walk", new[] { "List - IndexOf", "List - Remove", "List - RemoveAt", "HashSet - Remove" }),
			(typeof(TEST_ListVsDictWalk), "Walk", new[] { "List", "Dictionary", "HashSet" }),
			(typeof(TEST_VirtualCallPerformance), "Run", new[] { "Direct Call", "Virtual Call" }) })
		{
			Host.Reset();
			Component c = new GameObject("job").AddComponent(job);
			Host.EnterPlayMode();
			string output = Play.Capture(() => Play.Call(c, method));
			// (?m) lets ^ match at every line start, so each label must open its own line followed
			// by a millisecond figure.
			foreach (string label in labels) Assert.Matches("(?m)^" + label + @": [\d.]+ ms", output);
		}

		var tvc = Play.Add<TEST_TransformVsCustom>();
		tvc.entities = 3;
		tvc.prefab = new GameObject("prefab");
		new GameObject("a").transform.SetParent(tvc.prefab.transform);
		new GameObject("b").transform.SetParent(tvc.prefab.transform.GetChild(0));
		string tv = Play.Capture(() => Play.Call(tvc, "Run"));
		Assert.Matches(@"(?m)^Transforms: [\d.]+ ms", tv);
		Assert.Matches(@"(?m)^Skeletons: [\d.]+ ms", tv);
		// Three entities must leave three children under the job's transform.
		Assert.Equal(3, tvc.transform.childCount);
	}

	[Fact]
	public void InvokePerformanceCallsEveryCallableBothWays()
	{
		var ip = Play.Add<TEST_InvokePerformance>();
		ip.count = 20;
		Host.EnterPlayMode();
		Host.Step(0.02f, 3);
		Assert.Equal("6", Play.Capture(() => ip.regularList[7].Report()).Trim());
	}

	[Fact]
	public void SceneBehavioursAreSetUpUpdatedAndDropped()
	{
		var rem = Play.Add<TEST_SceneBehRemoval>();
		rem.count = 4;
		var pop = Play.On<TEST_SceneUpdaterPopulator>();
		pop.count = 5;
		var subscriber = Play.On<Subscriber>();
		Host.EnterPlayMode();
		Host.Step();
		// Expects 4 * 7 + 5 + 1 = 34 active entries. After one removal it expects 29, a drop of
		// seven, which goes with rem keeping three children.
		Assert.Equal(4 * 7 + 5 + 1, SceneBehaviourUpdater.active.count);
		Assert.True(Play.Get<bool>(subscriber, "_isSetUpDone"));
		// Seeding makes the random removal repeatable between runs.
		Random.InitState(3);
		Play.Call(rem, "Test");
		Host.Step();
		Assert.Equal(3 * 7 + 5 + 1, SceneBehaviourUpdater.active.count);
		Assert.Equal(3, rem.transform.childCount);
	}

	class SetUpRecorder : SceneBehaviour
	{
		public static System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		protected override void OnSceneSetUp() => log.Add(name + " set up");
		protected override void OnScenePostSetUp() => log.Add(name + " post");
		protected override void SceneUpdate() => log.Add(name + " update");
	}

	[Fact]
	public void SetUpRunsInTwoPassesBeforeUpdatesAndAtOnceForLateComers()
	{
		SetUpRecorder.log.Clear();
		Play.Add<SetUpRecorder>("A");
		Play.On<SetUpRecorder>("B");
		Host.EnterPlayMode();
		// Entering play mode alone logs nothing; set up waits for the first step.
		Assert.Empty(SetUpRecorder.log);
		Host.Step();
		Play.On<SetUpRecorder>("C");
		// Both set-up passes run over A and B before any update. C, added afterwards, gets both
		// passes at once and no update in that step.
		Assert.Equal(new[] { "A set up", "B set up", "A post", "B post", "A update", "B update", "C set up", "C post" }, SetUpRecorder.log);
		var order = new System.Collections.Generic.List<int>();
		var events = new SimpleEventList<System.Action>();
		// k copies i because a for loop shares one i across iterations; capturing i would record
		// 3, 3, 3 instead of 0, 1, 2.
		for (int i = 0; i < 3; i++) { int k = i; events.Add(() => order.Add(k)); }
		events.Invoke();
		Assert.Equal(new[] { 0, 1, 2 }, order);
	}

	[Fact]
	public void SecondLoadWhileLoadingIsRefused()
	{
		Play.Add<TEST_DoubleMapLoad>();
		Host.EnterPlayMode();
		string output = Play.Capture(() => Host.Step(0.02f, 5));
		// Split count minus one gives the number of occurrences: two refusals and one single
		// loaded line.
		Assert.Equal(2, output.Split("already loading").Length - 1);
		Assert.Single(Play.Lines(output), l => l.Contains("loaded"));
	}

	[Fact]
	public void SubscribersGetEveryMapEvent()
	{
		var subs = Play.Add<TEST_Subscribers>();
		subs.subCount = 3;
		Host.EnterPlayMode();
		Host.Step();
		Play.Call(subs, "SpawnSubs");
		Host.Step();
		// Resetting someVal to -1 means only subscribers that a call reaches again count as >= 0.
		foreach (var s in subs.GetComponentsInChildren<Subscriber>()) s.someVal = -1;
		Play.Call(subs, "Subscribe");
		Assert.Equal(3, subs.GetComponentsInChildren<Subscriber>().Count(s => s.someVal >= 0));
		System.Func<int> loadAndCount = () =>
		{
			foreach (var s in subs.GetComponentsInChildren<Subscriber>()) s.someVal = -1;
			MapLoadingController.active.LoadMap(null, null, null);
			Host.Step(0.02f, 6);
			return subs.GetComponentsInChildren<Subscriber>().Count(s => s.someVal >= 0);
		};
		Assert.Equal(3, loadAndCount());
		Play.Call(subs, "Clear");
		Play.Call(subs, "Call");
		// After Clear, a full load must reach no subscriber.
		Assert.Equal(0, loadAndCount());
		Assert.Equal(3, Play.Lines(Play.Capture(() => Play.Call(subs, "Display"))).Length);
	}

	[Fact]
	public void GizmoJobsDraw()
	{
		Play.Add<TEST_Scatter>();
		Assert.StartsWith("Gizmos.DrawSphere", Play.Capture(() => Host.DrawGizmos()).Trim());
		var nav = Play.Add<TEST_NavMeshObstacle>();
		nav.transform.position = new Vector3(1, 2, 3);
		// The expected text uses Color.green's own string form, so the assertion follows whatever
		// format Color prints.
		Assert.Equal("Gizmos.DrawWireCube (1.00, 2.00, 3.00) (50.00, 50.00, 50.00) " + Color.green, Play.Capture(() => Host.DrawGizmos()).Trim());
	}

	[Fact]
	public void DepthTextureAndAssetDestroy()
	{
		var cam = Play.Add<Camera>();
		cam.gameObject.AddComponent<TEST_CamDepthTexture>();
		Host.EnterPlayMode();
		Host.Step();
		Assert.Equal(DepthTextureMode.Depth, cam.depthTextureMode);
		var da = Play.Add<TEST_DestroyAsset>();
		da.goRef = new GameObject("asset");
		Play.Call(da, "Destroy");
		Assert.True(da.goRef == null);
	}
}
