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
	static Material Mat => new Material((Shader)null) { name = "mat" };
	static GameObject Part(string n, Transform parent = null)
	{
		var go = new GameObject(n);
		go.transform.SetParent(parent, false);
		go.AddComponent<MeshFilter>().sharedMesh = M(n);
		go.AddComponent<MeshRenderer>();
		return go;
	}
	static Camera Cam(Vector3 pos)
	{
		var cam = new GameObject("cam").AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.transform.position = pos;
		return cam;
	}
	static int Count(string s, string what) => Play.Lines(s).Count(l => l.Contains(what));

	[Fact]
	public void MassDrawSwapsStandardAndInstancedCopies()
	{
		var md = Play.Add<TEST_MassDraw>();
		var model = new GameObject("tank");
		Part("hull", model.transform);
		md.models = new List<GameObject> { model };
		md.count = 3;
		md.instMat = Mat;
		Host.EnterPlayMode();
		Assert.Equal(0, Count(Play.Capture(() => Host.Step(0.02f, 2)), "mesh=hull"));
		Host.PressKey(KeyCode.J);
		Assert.Contains("DrawMeshInstancedIndirect mesh=hull count=3", Play.Capture(() => Host.Step(0.02f, 2)));
		Assert.Equal(3, Play.Get<List<GameObject>>(md, "stdRiggedModels").Count(g => !g.activeSelf));
	}

	[Fact]
	public void DrawManagerOptimizationRefillsItsBatchWhileEnabled()
	{
		var t = Play.Add<TEST_DrawManagerOptimization>();
		t.drawData = new DrawData { mesh = M("box"), material = Mat };
		t.xCount = 4;
		t.zCount = 5;
		Host.EnterPlayMode();
		Assert.Equal(2, Count(Play.Capture(() => Host.Step(0.02f, 2)), "mesh=box count=20"));
		DrawManager.active.ClearRecords();
		Assert.Equal(1, Count(Play.Capture(() => Host.Step()), "mesh=box count=20"));
		t.enabled = false;
		Assert.Equal(0, Count(Play.Capture(() => Host.Step()), "mesh=box"));
	}
}
