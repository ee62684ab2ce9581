/*
 * Tests for audio, camera, input, UI and effect components. Each test registers objects through
 * Play, sets fields, enters play mode through Host when it needs it, then advances frames or sends
 * keys. It checks component fields or the text that Play.Capture records during those frames.
 * Setup always comes before EnterPlayMode, so components start with the values the test chose.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen;
using meldefen.Fadeables;
using meldefen.Regiments;
using meldefen.Regiments.Audio;
using meldefen.Regiments.GameModes;
using meldefen.Regiments.InputScheme;
using meldefen.Regiments.Units.Systems;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// Only the name matters to the assertions, because captured output reports clips by name.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name, length = 1f };

	[Fact]
	public void AudioSourcePlaysOnEffects()
	{
		Play.Add<AudioVolumeManager>().ChEffects = new AudioMixerGroup { name = "Effects" };
		var t = Play.On<TEST_AudioSource>();
		t.soundParams = ScriptableObject.CreateInstance<SoundParameters>();
		t.soundParams.clip = Clip("shot");
		Host.EnterPlayMode();
		// The capture holds the Play from the first frame plus the two explicit calls.
		var o = Play.Lines(Play.Capture(() => { Host.Step(); Play.Call(t, "Stop"); Play.Call(t, "Play"); }));
		// Takes the first word of each line and keeps the part after its dot, so a line like
		// "X.Play clip=..." yields "Play".
		Assert.Equal(new[] { "Play", "Stop", "Play" }, o.Select(l => l.Split(' ')[0].Split('.')[1]));
		Assert.EndsWith("clip=shot mixer=Effects", o[0]);
		// The created audio source is expected to sit under the test component's transform.
		Assert.Equal(t.transform, t.aSource.transform.parent);
	}

	[Fact]
	public void AnnouncerPlaysReportsInTurn()
	{
		Play.Add<AnnouncerReportsManager>().voiceClips = new List<AudioClip> { Clip("US_ENG_FIRE_0"), Clip("US_ENG_DEATH_0") };
		Play.On<TEST_Announcer>();
		Host.EnterPlayMode();
		var first = Play.Capture(() => { Host.PressKey(KeyCode.U); Host.Step(); Host.PressKey(KeyCode.I); Host.Step(0.1f, 5); });
		Assert.Contains("clip=US_ENG_FIRE_0", first);
		Assert.DoesNotContain("DEATH", first);
		// The second clip should only start after six more 0.1 s steps, which passes the
		// one-second length that Clip gives the first clip.
		Assert.Contains("clip=US_ENG_DEATH_0", Play.Capture(() => Host.Step(0.1f, 6)));
	}

	static Camera MainCamera()
	{
		var cam = Play.On<Camera>();
		cam.tag = "MainCamera";
		return cam;
	}

	// The camera's offset each frame of a G press at the given distance.
	static List<float> Shake(float dist)
	{
		Play.Add<TEST_CamShake>().transform.position = new Vector3(0, 0, dist);
		var cam = MainCamera();
		Host.EnterPlayMode();
		Host.PressKey(KeyCode.G);
		var offsets = new List<float>();
		// The camera is expected to start at the origin, so magnitude is its offset.
		for (int ii = 0; ii < 20; ii++) { Host.Step(); offsets.Add(cam.transform.position.magnitude); }
		return offsets;
	}

	[Fact]
	public void CamShakeFallsOffAndEnds()
	{
		var near = Shake(10);
		// Frames 2 through 13 must all move the camera, and the last frame must be back at rest.
		Assert.True(near.Take(14).Skip(2).All(d => d > 0), "shakes a quarter second");
		Assert.Equal(0, near.Last());
		var far = Shake(60);
		// At 60 the offset is scaled by (100-60)/(100-10) = 40/90 of the offset at 10, which
		// matches a linear falloff reaching zero at 100.
		Assert.Equal(near[2] * 40 / 90, far[2], 4);
		Assert.All(Shake(101), d => Assert.Equal(0, d));
	}

	class UIHit : BaseRaycaster
	{
		public override void Raycast(PointerEventData e, List<RaycastResult> hits)
		{
			// A hit is reported only when the pointer's x is under 100, so the mouse at (50, 50)
			// lands on it.
			if (e.position.x < 100) hits.Add(new RaycastResult { gameObject = gameObject, module = this });
		}
	}

	[Fact]
	public void GraphicRaycastAndRestoreInput()
	{
		var t = Play.Add<TEST_GraphicRaycast>();
		Play.On<TEST_SteamOverlayPause>();
		var ui = Play.On<UIHit>();
		ui.gameObject.layer = LayerMask.NameToLayer("UI");
		Host.EnterPlayMode();
		Host.SetMousePosition(new Vector3(50, 50));
		Host.Step();
		Assert.True(t.isOverUI);
		// With this tag the hit still registers but no longer counts as blocking UI.
		ui.tag = "UI_DontBlock";
		Host.Step();
		Assert.True(t.isNonBlockTag && !t.isOverUI);
		// With the input module off, raycasting should find nothing.
		AccessibleInputModule.active.enabled = false;
		Host.Step();
		Assert.Null(t.graphicRaycastHit.gameObject);
		// K and two short frames should restore input, so the non-blocking hit comes back.
		Host.PressKey(KeyCode.K);
		Host.Step(0.02f, 2);
		Assert.True(t.isNonBlockTag);
	}

	[Fact]
	public void LocParserShowsString()
	{
		var t = Play.Add<TEST_LocParser>();
		t.locID = "MENU_PLAY";
		// Gizmo drawing updates the output without entering play mode.
		Host.DrawGizmos(t.gameObject);
		Assert.Equal("Play", t.output);
		t.locID = "NO_SUCH_ID";
		Host.DrawGizmos(t.gameObject);
		// An unknown ID comes back as the ID prefixed with "#".
		Assert.Equal("#NO_SUCH_ID", t.output);
	}

	static FadeGroup Group(eCanvasMarkers marker, float alpha)
	{
		var g = Play.On<FadeGroup>(marker.ToString());
		g.marker = marker;
		g.alpha = alpha;
		// The child panel lets the test check whether fading deactivates the group's content.
		new GameObject("panel").transform.SetParent(g.transform);
		return g;
	}

	[Fact]
	public void LoadingProgressShowsAndHides()
	{
		var t = Play.Add<TEST_LoadingProgress>();
		FadeGroup menu = Group(eCanvasMarkers.MENU, 0), game = Group(eCanvasMarkers.NONE, 1);
		Host.EnterPlayMode();
		Play.Call(t, "Show");
		t.progress = 3;
		var o = Play.Capture(() => Host.Step());
		Assert.Contains("GUI.Label (192, 432, 1536, 40) TEST", o);
		Assert.Contains("GUI.Box (192, 864, 768, 20) 50%", o);
		Play.Call(t, "Hide");
		// After Hide and 0.4 s, the progress GUI is gone. The menu group has faded in, and the
		// other group has faded out with its panel deactivated.
		Assert.DoesNotContain("GUI", Play.Capture(() => Host.Step(0.1f, 4)));
		Assert.Equal((1f, 0f), (menu.alpha, game.alpha));
		Assert.True(menu.transform.GetChild(0).gameObject.activeSelf && !game.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void DealsHandWithoutRepeats()
	{
		var t = Play.Add<TEST_EventCardDealer>();
		t.campDesc = ScriptableObject.CreateInstance<WarfareCampaignDescriptor>();
		for (int ii = 0; ii < 4; ii++) t.campDesc.eventCards.Add(ScriptableObject.CreateInstance<EventCardParametersBase>());
		Play.Call(t, "Deal");
		// Three distinct cards come from a deck of four, and the campaign's own list stays whole.
		Assert.Equal(3, t.hand.Distinct().Count());
		Assert.Subset(t.campDesc.eventCards.ToHashSet(), t.hand.ToHashSet());
		Assert.Equal(4, t.campDesc.eventCards.Count);
		var deck = t.campDesc.eventCards.Take(2).ToList();
		// Called directly, DealHand takes cards out of the list it receives, so a two-card list
		// yields both cards and ends empty.
		Assert.Equal(2, RegManagerEventCards.DealHand(deck).Distinct().Count());
		Assert.Empty(deck);
	}

	[Fact]
	public void SphericalOffsetWandersInside()
	{
		var t = Play.Add<TEST_SphericalOffset>();
		t.follower = new GameObject("helo");
		Play.Set(t, "followSpeed", 5f);
		Host.EnterPlayMode();
		var dists = Enumerable.Range(0, 500).Select(_ => { Host.Step(0.1f); return t.follower.transform.position.magnitude; }).ToList();
		// Every position stays within radius 10, allowing for float error.
		Assert.All(dists, d => Assert.True(d <= 10.0001f));
		// The follower must reach past half the radius and keep moving rather than settle.
		Assert.True(dists.Max() > 5 && dists.Distinct().Count() > 200);
	}

	[Fact]
	public void GunShakeKicksAndSettles()
	{
		var t = Play.Add<TEST_GunShake>();
		Host.EnterPlayMode();
		Host.Step();
		// A local function reads the field fresh on every check.
		SpringSim spring() => Play.Get<SpringSim>(t, "spring");
		Play.Call(t, "AddShake");
		Host.Step(0.02f, 3);
		Assert.InRange(spring().offset.magnitude, 0.1f, 10f);
		Host.Step(0.02f, 100);
		Assert.True(spring().offset.magnitude < 1e-3f);
		Play.Call(t, "AddShake");
		Host.Step();
		Play.Call(t, "Reset");
		// Reset clears a shake that is still in progress.
		Assert.Equal(Vector3.zero, spring().offset);
	}

	[Fact]
	public void SpringPeaksThenSettles()
	{
		var spring = new SpringSim(80, 0.1f, 40);
		spring.AddShake(50, 0.05f);
		var offsets = Enumerable.Range(0, 100).Select(_ => { spring.Update(0.02f); return spring.offset.magnitude; }).ToList();
		float peak = offsets.Max();
		Assert.InRange(peak, 0.3f, 2f);
		// From the peak onward, each offset is no larger than the one before.
		Assert.True(offsets.Skip(offsets.IndexOf(peak)).Zip(offsets.Skip(offsets.IndexOf(peak) + 1), (a, b) => b <= a).All(x => x));
		// Index 60 is after 61 updates, about 1.22 s.
		Assert.True(offsets[60] < 1e-3f);
	}

	[Fact]
	public void TracerFadesInAndPingPongs()
	{
		var t = Play.Add<TEST_TracerProj>();
		var trail = Play.On<TrailRenderer>("trail");
		trail.gameObject.SetActive(false);
		t.fader = trail.gameObject.AddComponent<TrailFader>();
		Host.EnterPlayMode();
		Host.Step(0.05f, 5);
		// After 0.25 s the fade is expected to be near halfway, and the start alpha follows fadeT.
		Assert.InRange(t.fadeT, 0.39f, 0.51f);
		Assert.Equal((1f, t.fadeT), (t.targetT, t.startColor.a));
		// The projectile's z is the same at both checks.
		Assert.Equal(175f, t.transform.position.z, 1);
		Host.Step(0.05f, 10);
		Assert.Equal((1f, 1f), (t.fadeT, trail.endColor.a));
		Assert.Equal(175f, t.transform.position.z, 1);
	}

	[Fact]
	public void LineColorsInEditMode()
	{
		var t = Play.Add<TEST_LineColors>();
		t.lineR = t.gameObject.AddComponent<TrailRenderer>();
		t.colors = Color.red;
		t.alpha = 0.25f;
		// A step without EnterPlayMode still applies the colours.
		Host.Step();
		// Alpha is applied to both ends of the trail, and the red channel stays at 1.
		Assert.Equal((0.25f, 0.25f, 1f), (t.lineR.startColor.a, t.lineR.endColor.a, t.lineR.endColor.r));
	}

	[Fact]
	public void VisualRigTextureDrawsEachMode()
	{
		var t = Play.Add<TEST_VisualRigTextureVisualizer>();
		Host.EnterPlayMode();
		// With no textures assigned, nothing is drawn.
		Assert.DoesNotContain("GUI", Play.Capture(() => Host.Step()));
		(t.albedoCopy, t.normCopy, t.maskCopy) = (new Texture2D(8, 8) { name = "0" }, new Texture2D(8, 8) { name = "1" }, new Texture2D(8, 8) { name = "2" });
		for (int ii = 0; ii < 3; ii++)
		{
			t.mode = (TEST_VisualRigTextureVisualizer.eMode)ii;
			// Each texture is named after its mode index, so the drawn name shows which texture
			// the mode picked.
			Assert.Equal($"GUI.DrawTexture (704, 284, 1024, 512) {ii} StretchToFill", Play.Capture(() => Host.Step()).Trim());
		}
	}
}
