/*
 * Spawns platoons through the platoon test components and checks what the game records: kill
 * reports, dead bodies, formation points, destinations, pooled objects, spawn timings and
 * teleports. Params builds a platoon parameter asset whose unit and dismount parameters share one
 * visual rig made of two named GameObjects; Event wraps it in a spawn script event; Start enters
 * play mode and runs 0.1-second steps before the assertions.
 */
using System.Linq;
using meldefen.Formations;
using meldefen.Regiments;
using meldefen.Regiments.Commanders;
using meldefen.Regiments.Dismounts;
using meldefen.Regiments.MissionScript;
using meldefen.Regiments.Platoons;
using meldefen.Regiments.PostBattleReports;
using meldefen.Regiments.Units;
using meldefen.Regiments.Units.Rigging;
using meldefen.Regiments.Zones;
using UnityEngine;
using Xunit;
using static System.Text.RegularExpressions.Regex;

public class PlatoonTests
{
	static PlatoonParameters Params(string name, bool aa = false)
	{
		var rig = ScriptableObject.CreateInstance<UnitVisualRig>();
		(rig.template, rig.deadTemplate) = (new GameObject(name + "Model"), new GameObject(name + "Wreck"));
		var up = ScriptableObject.CreateInstance<UnitParameters>();
		up.visualRig = rig;
		// Units and dismounts share the same UnitParameters, so both use the rig named after the
		// platoon.
		var p = ScriptableObject.CreateInstance<PlatoonParameters>();
		(p.name, p.isAA, p.unitParameters, p.dismountParameters) = (name, aa, up, up);
		return p;
	}

	/// <summary>
	/// The GameObject and the parameter asset both carry the given name, which later shows up in
	/// callsigns and pool-miss messages.
	/// </summary>
	static T Event<T>(string name) where T : SpawnPlatoonScriptEvent { var e = Play.On<T>(name); e.pltParams = Params(name); return e; }

	static void Start(int n = 1) { Host.EnterPlayMode(); Host.Step(0.1f, n); }

	[Fact]
	public void KillHiScore()
	{
		var t = Play.Add<TEST_KillHiScore>();
		var e = new[] { "1", "2", "3", "eny", "ally" }.Select(Event<SpawnPlatoonScriptEvent>).ToList();
		var s = new[] { "s1", "s2", "coy" }.Select(Event<SpawnPlatoonStackScriptEvent>).ToList();
		s.ForEach(x => x.slaveParams.Add(Params("slave")));
		(t.pse1, t.pse2, t.pse3, t.enyKiller, t.alliedVictim) = (e[0], e[1], e[2], e[3], e[4]);
		(t.stack1, t.stack2, t.coyStack) = (s[0], s[1], s[2]);
		Start(17);
		var r = KillReporter.active.unitLossReports;
		// Reports are grouped by tag in first-seen order: 14 + 8 + 26 + 26 = 74 in all.
		Assert.Equal("14 Kill1,8 Kill2,26 CoyKill,26 alliedLoss", string.Join(",", r.GroupBy(l => l.tag).Select(g => g.Count() + " " + g.Key)));
		PlatoonCore plt2 = s[0].lastSpawnedInstance, coy = s[2].lastSpawnedInstance, eny = e[3].lastSpawnedInstance;
		// The first 14 reports are all kills by the platoon spawned from stack1.
		Assert.All(r.Take(14), l => Assert.Equal((plt2.callsign, plt2.parameters, plt2.stack), (l.killerCallsign, l.killerParams, l.killerStack)));
		Assert.Contains(r, l => l.killerCallsign.StartsWith("slave") && l.killerStack == coy.stack);
		// Skipping 14 + 8 + 26 = 48 leaves the 26 allied losses, each a kill by the enemy platoon
		// of a platoon built from the allied event's parameters.
		Assert.All(r.Skip(48), l => Assert.Equal((eny.callsign, e[4].pltParams, eny.commander), (l.killerCallsign, l.lossParams, l.lossCmdr)));
	}

	[Fact]
	public void DeadBoidSpawner()
	{
		var t = Play.Add<TEST_DeadBoidSpawner>();
		t.spawnPlt = Event<SpawnDamagedPlatoonScriptEvent>("dmg");
		Start();
		// One K press per letter, each followed by two 0.02-second steps: two presses in all.
		foreach (var _ in "KK") { Host.PressKey(KeyCode.K); Host.Step(0.02f, 2); }
		var bodies = Object.FindObjectOfType<DeadBoidController>().transform;
		Assert.Equal(2, bodies.childCount);
		// The second body stands where the first boid of the first squad is.
		Assert.Equal(((PlatoonBaseClass)t.spawnPlt.lastSpawnedInstance).dismounts.dismSquads.squads[0].boids[0].transform.position, bodies.GetChild(1).position);
	}

	[Fact]
	public void FormationRotation()
	{
		var t = Play.Add<TEST_FormationRotation>();
		t.tgtTr = new GameObject("tgt") { transform = { position = new Vector3(0, 0, 100) } }.transform;
		t.pses = new[] { "0", "1", "2" }.Select(Event<SpawnPlatoonScriptEvent>).ToList();
		Start(17);
		var g = Play.Capture(() => Host.DrawGizmos());
		// Facing the target at (0, 0, 100), formation point 0 sits 60 units to the side at x =
		// -60.
		Assert.Contains("Label (-60.00, 0.00, 0.00) \"FP: 0\"", g);
		t.tgtTr.position = new Vector3(100, 0, 0);
		g = Play.Capture(() => Host.DrawGizmos());
		// Moving the target to (100, 0, 0) turns the same point a quarter turn, to z = 60.
		Assert.Contains("Label (0.00, 0.00, 60.00) \"FP: 0\"", g);
		Assert.Contains("DrawRay (0.00, 0.00, 60.00) (15.00, 0.00, ", g);
	}

	[Fact]
	public void GroupDestinations()
	{
		var t = Play.Add<TEST_GroupDestinations>();
		GameObject At(float x, float z) => new GameObject { transform = { position = new Vector3(x, 0, z) } };
		(t.plts, t.rearPlts, t.desination) = (new() { At(50, 0), At(-50, 0), At(0, 0) }, new() { At(0, -20) }, At(0, 200));
		// Three front platoons at x = 50, -50 and 0, one rear platoon behind them, and the
		// destination 200 ahead.
		var g = Play.Capture(() => Host.DrawGizmos());
		// Each front platoon's green line runs straight to z = 200 at its own x, keeping its
		// offset.
		foreach (var x in new[] { "-50.00", "0.00", "50.00" })
			Assert.Contains($"DrawLine ({x}, 0.00, 0.00) ({x}, 0.00, 200.00) RGBA(0.000, 1.000", g);
	}

	[Fact]
	public void PCDMerger()
	{
		var t = Play.Add<TEST_PCDMerger>();
		(t.pltStd, t.pltAA) = (Params("std"), Params("aa", true));
		Play.Call(t, "Test");
		Assert.Throws<System.DivideByZeroException>(() => Play.Call(t, "Divide"));
		var aa2 = Params("aa2", true);
		for (int i = 0; i < 20; i++)
		{
			// One standard entry, two of aa2 and five of the AA parameters; every entry but the
			// standard one is capped at 1.
			var pcds = new[] { t.pltStd, aa2, aa2, t.pltAA, t.pltAA, t.pltAA, t.pltAA, t.pltAA }.Select(p => new PlatoonConstructionData(p, default)).ToList();
			pcds.Skip(1).ToList().ForEach(p => p.maxUnitCount.value = 1);
			Play.Call(t, "Merge", new PCDGroup<NodeZone>(null, pcds));
			// The standard platoon is left without a cap.
			Assert.False(pcds[0].maxUnitCount.isSet);
			// Merge leaves fewer AA entries: 2 and 3, or 1, 2 and 2, a total of 5 either way, and
			// this must hold on each of the 20 runs.
			Assert.Contains(string.Concat(pcds.Where(p => p.pltParams == t.pltAA).Select(p => p.maxUnitCount.value).OrderBy(v => v)), new[] { "23", "122" });
			// The two aa2 entries become a single one with a cap of 2.
			Assert.Equal(2, pcds.Single(p => p.pltParams == aa2).maxUnitCount.value);
		}
	}

	[Fact]
	public void PltSavePos()
	{
		var t = Play.Add<TEST_PltSavePos>();
		t.pltSpawner = Event<SpawnPlatoonScriptEvent>("p");
		Start();
		var plt = t.pltSpawner.lastSpawnedInstance;
		var log = Play.Lines(Play.Capture(() => Play.Call(t, "TeleportAndRecord")));
		// The platoon starts at the origin, and the second line reports where the teleport put it.
		Assert.Equal(new[] { "Plt Pos Before:  (0.00, 0.00, 0.00)", $"Plt Pos After:  {plt.position}" }, log);
		Assert.NotEqual(Vector3.zero, plt.position);
	}

	[Fact]
	public void Teleport()
	{
		var map = Play.Add<meldefen.MapInfo>();
		(map.heights, map.heightmapResolution) = (new[] { 5f, 5, 5, 5 }, 2);
		// Camera 100 up and 100 back, pitched 45 degrees down toward the origin.
		Play.On<Camera>().transform.SetPositionAndRotation(new Vector3(0, 100, -100), Quaternion.Euler(45, 0, 0));
		Play.On<TEST_Teleport>();
		Host.EnterPlayMode();
		var pl = GameQueries.activePlayer;
		var plts = new[] { 1, 2, 3 }.Select(x => pl.platoonFactory.SpawnPlatoon(new(Params("p"), Vector3.one * x))).ToList();
		pl.selection.list.AddRange(plts.Take(2));
		Host.SetMousePosition(new Vector3(960, 540));
		Host.PressKey(KeyCode.T);
		Host.Step();
		// The expected z of -5 fits that camera's ray: dropping 95 units to the flat height of 5
		// carries it 95 along z from -100. Both selected platoons' first units land at x = -15 of
		// that point.
		Assert.All(plts.Take(2), p => Assert.Equal("(-15.00, 5.00, -5.00)", p.units[0].transform.position.ToString()));
		// The third platoon was not selected and stays where it spawned.
		Assert.Equal(Vector3.one * 3, plts[2].position);
	}

	[Fact]
	public void PltSpawnTimes()
	{
		var t = Play.Add<TEST_PltSpawnTimes>();
		(t.pltParams, t.spawnPassCount) = (Params("p"), 6);
		Start();
		string Spawn() => Play.Capture(() => { Host.PressKey(KeyCode.F5); Host.Step(0.1f, 7); });
		string first = Spawn(), second = Spawn();
		// One timing line per spawn pass, six in the first round.
		Assert.Equal(6, Matches(first, "\t- Entire spawn: [0-9.]+ ms\n").Count);
		Assert.Contains("\nPooled Spawn: ", first);
		Assert.Equal(28, Matches(first, "Pool miss: pModel").Count);
		// The second round draws only on pooled objects, so it logs no misses.
		Assert.DoesNotContain("Pool miss", second);
		// 24 units remain active after both rounds.
		Assert.Equal(24, Object.FindObjectsOfType<UnitCore>().Count(u => u.gameObject.activeInHierarchy));
	}

	[Fact]
	public void PoolMisses()
	{
		var t = Play.Add<TEST_PoolMisses>();
		t.prefab = new GameObject("box");
		Assert.Contains("Pool miss: box (100 misses)", Play.Capture(() => Start()));
		// All 100 objects missed the pool and were made new under the test object.
		Assert.Equal(100, t.transform.childCount);
	}

	[Fact]
	public void TFUpgrade()
	{
		var t = Play.Add<TEST_TFUpgrade>();
		t.tfParams = ScriptableObject.CreateInstance<TaskForceParameters>();
		Play.Call(t, "AddTF");
		Assert.Same(GameQueries.activePlayer.tfShop.taskForces.Single(), Play.Get<TaskForce>(t, "tf"));
	}

	[Fact]
	public void PoolReuseAndMisses()
	{
		var pm = Play.Add<PoolsManager>();
		var x = new GameObject("x");
		pm.LazilyInitializeNewPool(x, 2);
		// Asking again for the same prefab does not grow the pool: three takes give one miss, so
		// only two objects were pooled.
		pm.LazilyInitializeNewPool(x, 5);
		GameObject Take() => PoolsManager.Instantiate(x, Vector3.up, Quaternion.identity, null, true);
		GameObject[] a = null;
		Assert.Equal("Warning: Pool miss: x (1 misses)\n", Play.Capture(() => a = new[] { Take(), Take(), Take() }));
		foreach (var g in a) pm.Release(g);
		// After release, a take prints nothing and returns one of the three released objects.
		Assert.Empty(Play.Capture(() => Assert.Contains(Take(), a)));
		// Exactly one is active again, at the position passed to Instantiate and with no parent.
		Assert.Single(a, g => g.activeSelf && g.transform.position == Vector3.up && g.transform.parent == null);
	}

	[Fact]
	public void FormationSlotOrder()
	{
		var two = new TwoLineFormation(3);
		var plts = "abc".Select(_ => Play.On<PlatoonCore>()).ToList();
		plts.ForEach(two.AddPlatoon);
		two.SetFormationOrigin(Vector3.zero, Quaternion.identity, Vector3.one * 20);
		// Two on the front line at x = -10 and 10, half the 20-unit size each side; the third
		// behind at x = 0, z = -10.
		Assert.Equal(new[] { -10f, 10, 0 }, plts.Select(p => two.GetPoint(p).position.x));
		Assert.Equal(-10, two.GetPoint(plts[2]).position.z);
	}
}
