// Part of the stand-in for the Unity engine: materials, textures, cameras, culling, layers and draw calls (no GPU; a draw prints one line).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
	static class Screenout
	{
		public static void Line(string s) => Console.Out.WriteLine(s);
		public static string NameOf(Object o) => o == null ? "null" : o.name;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		/// <summary>A stable id per property name for the whole run.</summary>
		public static int PropertyToID(string name)
		{
			lock (ids) { if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1; return id; }
		}
	}

	/// <summary>Named shader values kept as given.</summary>
	public class MaterialPropertyBlock
	{
		internal Dictionary<int, object> values = new Dictionary<int, object>();
		public void Clear() => values.Clear();
		internal MaterialPropertyBlock Clone() => new MaterialPropertyBlock { values = new Dictionary<int, object>(values) };
		internal void Set(string name, object v) => values[Shader.PropertyToID(name)] = v;

		public void SetFloat(string name, float value) => Set(name, value);
		public void SetMatrix(string name, Matrix4x4 value) => Set(name, value);
		public Matrix4x4 GetMatrix(string name) => values.TryGetValue(Shader.PropertyToID(name), out object v) ? (Matrix4x4)v : Matrix4x4.identity;
		public void SetBuffer(string name, ComputeBuffer value) => Set(name, value);
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum RenderTextureFormat { ARGB32 = 0, Default = 7, RGHalf = 13 }

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
		{
			this.width = width; this.height = height; this.depth = depth; this.format = format;
		}

		public bool Create() => true;
		public void Release() { }
	}

	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, MotionVectors = 4 }

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat = null, int pass = -1)
			=> Screenout.Line($"Graphics.Blit {Screenout.NameOf(source)} -> {Screenout.NameOf(dest)} material={Screenout.NameOf(mat)}");

		/// <summary>The instance count printed is read from the args buffer (the uint after the index count).</summary>
		public static void DrawMeshInstancedIndirect(Mesh mesh, int submeshIndex, Material material, Bounds bounds, ComputeBuffer bufferWithArgs,
			int argsOffset = 0, MaterialPropertyBlock properties = null, ShadowCastingMode castShadows = ShadowCastingMode.On,
			bool receiveShadows = true, int layer = 0, Camera camera = null, LightProbeUsage lightProbeUsage = LightProbeUsage.BlendProbes)
			=> Screenout.Line($"Graphics.DrawMeshInstancedIndirect mesh={Screenout.NameOf(mesh)} count={bufferWithArgs.ReadUInt(argsOffset + 4)}");

		public static void ExecuteCommandBuffer(CommandBuffer buffer) => buffer.Execute();
	}

	public static class GL
	{
		/// <summary>As a Direct3D-like GPU takes it: depth to reversed [1, 0], y flipped when rendering into a texture.</summary>
		public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture)
		{
			proj.SetRow(2, proj.GetRow(3) * 0.5f + proj.GetRow(2) * -0.5f);
			if (renderIntoTexture) proj.SetRow(1, proj.GetRow(1) * -1f);
			return proj;
		}
	}

	public sealed class Camera : Behaviour
	{
		public delegate void CameraCallback(Camera cam);
		public static CameraCallback onPreCull;
		public static Camera current { get; private set; }
		static Camera() => Host.rendering += RenderAll;

		/// <summary>Enabled cameras on active objects, by depth.</summary>
		public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth).ToArray();
		public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));

		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public RenderTexture targetTexture;
		public DepthTextureMode depthTextureMode;
		float _aspect;
		Matrix4x4? prevVP, lastVP;

		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect { get => _aspect > 0 ? _aspect : (float)pixelWidth / pixelHeight; set => _aspect = value; }
		/// <summary>What the camera renders into: its target texture (null for the screen).</summary>
		public RenderTexture activeTexture => targetTexture;
		public Matrix4x4 projectionMatrix => Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
		/// <summary>World to camera space; the camera looks down -z.</summary>
		public Matrix4x4 worldToCameraMatrix => Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
		/// <summary>While a frame renders: the view-projection of the frame before (the current one until then).</summary>
		public Matrix4x4 previousViewProjectionMatrix => prevVP ?? projectionMatrix * worldToCameraMatrix;

		/// <summary>The ray from the camera through a pixel (origin bottom-left), starting at the near plane.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			var w = transform.rotation * new Vector3((pos.x / pixelWidth * 2f - 1f) * t * aspect, (pos.y / pixelHeight * 2f - 1f) * t, 1f);
			return new Ray(transform.position + w * nearClipPlane, w);
		}

		/// <summary>A frame's rendering, camera by camera: current is set and onPreCull raised. current stays on the last
		/// camera for the OnPostRender and OnRenderObject messages the host sends after this.</summary>
		static void RenderAll()
		{
			foreach (var cam in allCameras)
			{
				current = cam;
				onPreCull?.Invoke(cam);
				var vp = cam.projectionMatrix * cam.worldToCameraMatrix;
				cam.prevVP = cam.lastVP ?? vp;
				cam.lastVP = vp;
			}
		}
	}

	public struct BoundingSphere
	{
		public Vector3 position;
		public float radius;
		public BoundingSphere(Vector3 pos, float rad) { position = pos; radius = rad; }
	}

	/// <summary>Sorts bounding spheres into distance bands around a reference point.</summary>
	public class CullingGroup : IDisposable
	{
		BoundingSphere[] spheres = new BoundingSphere[0];
		float[] distances = new float[0];
		int count;
		Transform refTransform;
		bool disposed;

		public Camera targetCamera { get; set; }
		public void SetBoundingSpheres(BoundingSphere[] array) => spheres = array;
		public void SetBoundingSphereCount(int count) => this.count = count;
		public void SetBoundingDistances(float[] distances) => this.distances = (float[])distances.Clone();
		public void SetDistanceReferencePoint(Transform point) => refTransform = point;

		/// <summary>The first band whose distance the sphere's surface is nearer than; distances.Length beyond the last.</summary>
		public int GetDistance(int index)
		{
			if (disposed) throw new ObjectDisposedException(nameof(CullingGroup));
			var s = spheres[index];
			float d = Vector3.Distance(refTransform != null ? refTransform.position : Vector3.zero, s.position) - s.radius;
			int band = 0;
			while (band < distances.Length && d >= distances[band]) band++;
			return band;
		}

		/// <summary>Writes the indices (from firstIndex on) of the spheres in the band; returns how many.</summary>
		public int QueryIndices(int distanceIndex, int[] result, int firstIndex)
		{
			int n = 0;
			for (int i = firstIndex; i < Math.Min(count, spheres.Length) && n < result.Length; i++)
				if (GetDistance(i) == distanceIndex) result[n++] = i;
			return n;
		}

		public void Dispose() => disposed = true;
	}

	/// <summary>Layers as the project's settings name them: Unity's built-in ones.</summary>
	public struct LayerMask
	{
		static readonly string[] names = "Default,TransparentFX,Ignore Raycast,,Water,UI,,,,,,,,,,,,,,,,,,,,,,,,,,".Split(',');
		public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name);
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
	public enum LightProbeUsage { BlendProbes = 1 }
	public enum BuiltinRenderTextureType { CameraTarget = 2, MotionVectors = 15 }

	public static class GraphicsSettings
	{
		public static bool lightsUseLinearIntensity;
	}

	public struct RenderTargetIdentifier
	{
		readonly string what;
		RenderTargetIdentifier(string what) => this.what = what;
		public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType t) => new RenderTargetIdentifier(t.ToString());
		public override string ToString() => what ?? "None";
	}

	/// <summary>A recorded list of commands; Graphics.ExecuteCommandBuffer prints one line for each.</summary>
	public class CommandBuffer : IDisposable
	{
		readonly List<Func<string>> commands = new List<Func<string>>();
		public string name = "";
		public void Clear() => commands.Clear();
		public void Dispose() => commands.Clear();

		public void SetRenderTarget(RenderTargetIdentifier color, RenderTargetIdentifier depth) => commands.Add(() => $"SetRenderTarget color={color} depth={depth}");

		/// <summary>The instance count is read from the args buffer when the buffer is executed.</summary>
		public void DrawMeshInstancedIndirect(Mesh mesh, int submeshIndex, Material material, int shaderPass, ComputeBuffer bufferWithArgs,
			int argsOffset = 0, MaterialPropertyBlock properties = null)
			=> commands.Add(() => $"DrawMeshInstancedIndirect mesh={Screenout.NameOf(mesh)} count={bufferWithArgs.ReadUInt(argsOffset + 4)}");

		internal void Execute()
		{
			foreach (var c in commands) Screenout.Line($"CommandBuffer {name}: {c()}");
		}
	}
}
