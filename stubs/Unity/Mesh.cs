// Part of the stand-in for the Unity engine: meshes, mesh components and renderers (data only, no drawing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Vertex data and submesh index lists. Arrays are copied in and out, as in Unity, so a clone made by
	/// Object.Instantiate never shares data it could change with its source.</summary>
	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
		Vector4[] _tangents = new Vector4[0];
		Color[] _colors = new Color[0];
		Vector2[] _uv = new Vector2[0], _uv2 = new Vector2[0], _uv4 = new Vector2[0];
		int[][] _subs = { new int[0] };

		public Vector3[] vertices { get => Copy(_vertices); set => _vertices = Copy(value); }
		public Vector3[] normals { get => Copy(_normals); set => _normals = Copy(value); }
		public Color[] colors { get => Copy(_colors); set => _colors = Copy(value); }
		public Vector2[] uv { get => Copy(_uv); set => _uv = Copy(value); }
		public Vector2[] uv4 { get => Copy(_uv4); set => _uv4 = Copy(value); }
		public Bounds bounds { get; set; }
		public int vertexCount => _vertices.Length;

		/// <summary>All submeshes' indices, one after the other; setting makes one submesh and recalculates the bounds.</summary>
		public int[] triangles
		{
			get => _subs.SelectMany(s => s).ToArray();
			set { _subs = new[] { Copy(value) }; RecalculateBounds(); }
		}

		static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

		public uint GetIndexCount(int submesh) => (uint)_subs[submesh].Length;

		public void RecalculateBounds()
		{
			var b = new Bounds(_vertices.FirstOrDefault(), Vector3.zero);
			foreach (var v in _vertices) b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>Each vertex normal is the normalised sum of its triangles' area-weighted face normals.</summary>
		public void RecalculateNormals()
		{
			var n = new Vector3[_vertices.Length];
			foreach (var s in _subs)
				for (int i = 0; i + 2 < s.Length; i += 3)
				{
					var f = Vector3.Cross(_vertices[s[i + 1]] - _vertices[s[i]], _vertices[s[i + 2]] - _vertices[s[i]]);
					n[s[i]] += f; n[s[i + 1]] += f; n[s[i + 2]] += f;
				}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			_normals = n;
		}

		/// <summary>Tangents from the uv layout (w = handedness), orthogonalised against the normals.</summary>
		public void RecalculateTangents()
		{
			int c = _vertices.Length;
			if (_normals.Length != c) RecalculateNormals();
			var uvs = _uv.Length == c ? _uv : new Vector2[c];
			Vector3[] t = new Vector3[c], b = new Vector3[c];
			foreach (var s in _subs)
				for (int i = 0; i + 2 < s.Length; i += 3)
				{
					int i0 = s[i], i1 = s[i + 1], i2 = s[i + 2];
					Vector3 e1 = _vertices[i1] - _vertices[i0], e2 = _vertices[i2] - _vertices[i0];
					Vector2 w1 = uvs[i1] - uvs[i0], w2 = uvs[i2] - uvs[i0];
					float det = w1.x * w2.y - w2.x * w1.y;
					if (Mathf.Abs(det) < 1e-12f) continue;
					float r = 1f / det;
					var sd = (e1 * w2.y - e2 * w1.y) * r;
					var td = (e2 * w1.x - e1 * w2.x) * r;
					t[i0] += sd; t[i1] += sd; t[i2] += sd;
					b[i0] += td; b[i1] += td; b[i2] += td;
				}
			var res = new Vector4[c];
			for (int i = 0; i < c; i++)
			{
				var n = _normals[i];
				var tt = (t[i] - n * Vector3.Dot(n, t[i])).normalized;
				res[i] = new Vector4(tt.x, tt.y, tt.z, Vector3.Dot(Vector3.Cross(n, tt), b[i]) < 0f ? -1f : 1f);
			}
			_tangents = res;
		}

		/// <summary>Reorders the vertices in the order the triangles first use them (unused ones last) and remaps the indices.</summary>
		public void Optimize()
		{
			var map = Enumerable.Repeat(-1, _vertices.Length).ToArray();
			var order = new List<int>();
			foreach (var s in _subs) foreach (var i in s) if (map[i] < 0) { map[i] = order.Count; order.Add(i); }
			for (int i = 0; i < map.Length; i++) if (map[i] < 0) { map[i] = order.Count; order.Add(i); }
			T[] Reorder<T>(T[] a) => a.Length == map.Length ? order.Select(i => a[i]).ToArray() : a;
			_vertices = Reorder(_vertices); _normals = Reorder(_normals); _tangents = Reorder(_tangents); _colors = Reorder(_colors);
			_uv = Reorder(_uv); _uv2 = Reorder(_uv2); _uv4 = Reorder(_uv4);
			_subs = _subs.Select(s => s.Select(i => map[i]).ToArray()).ToArray();
		}

		/// <summary>Appends each instance's vertices (moved by its transform when useMatrices) and its chosen submesh.</summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true, bool hasLightmapData = false)
		{
			var cs = combine.Where(c => c.mesh != null).ToArray();
			Matrix4x4 MatrixOf(CombineInstance c) => useMatrices ? c.transform : Matrix4x4.identity;
			T[] Cat<T>(Func<Mesh, T[]> get, Func<CombineInstance, T, T> map, T fill) => !cs.Any(c => get(c.mesh).Length > 0) ? new T[0]
				: cs.SelectMany(c => get(c.mesh).Length == c.mesh.vertexCount ? get(c.mesh).Select(x => map(c, x)) : Enumerable.Repeat(fill, c.mesh.vertexCount)).ToArray();
			Vector3 Dir(Matrix4x4 m, Vector3 d) => m.MultiplyVector(d).normalized;
			var r = (Cat(m => m._vertices, (c, x) => MatrixOf(c).MultiplyPoint3x4(x), default),
				Cat(m => m._normals, (c, x) => Dir(MatrixOf(c).inverse.transpose, x), default),
				Cat(m => m._tangents, (c, x) => { var d = Dir(MatrixOf(c), x); return new Vector4(d.x, d.y, d.z, x.w); }, default),
				Cat(m => m._colors, (c, x) => x, Color.white), Cat(m => m._uv, (c, x) => x, default),
				Cat(m => m._uv2, (c, x) => hasLightmapData ? new Vector2(x.x * c.lightmapScaleOffset.x + c.lightmapScaleOffset.z, x.y * c.lightmapScaleOffset.y + c.lightmapScaleOffset.w) : x, default),
				Cat(m => m._uv4, (c, x) => x, default));
			var subs = new List<int[]>();
			int baseV = 0;
			foreach (var c in cs)
			{
				subs.Add(c.mesh._subs[Mathf.Clamp(c.subMeshIndex, 0, c.mesh._subs.Length - 1)].Select(i => i + baseV).ToArray());
				baseV += c.mesh.vertexCount;
			}
			(_vertices, _normals, _tangents, _colors, _uv, _uv2, _uv4) = r;
			_subs = mergeSubMeshes || subs.Count == 0 ? new[] { subs.SelectMany(x => x).ToArray() } : subs.ToArray();
			RecalculateBounds();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
		public Vector4 lightmapScaleOffset;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component
	{
		MaterialPropertyBlock _block;
		public Material sharedMaterial { get; set; }

		/// <summary>Keeps a copy of the block's values (a later change to the block is not seen until set again).</summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties) => _block = properties?.Clone();
		public void GetPropertyBlock(MaterialPropertyBlock dest) => dest.values = new Dictionary<int, object>(_block?.values ?? new Dictionary<int, object>());
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Collider : Component { }

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}
}
