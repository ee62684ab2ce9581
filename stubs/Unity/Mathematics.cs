// Part of the stand-in for the Unity engine: Unity.Mathematics vectors, the profiler marker and the scene.
#pragma warning disable CS8981 // Unity.Mathematics names its types in lower case
using UnityEngine;

namespace Unity.Mathematics
{
	public struct float3
	{
		public float x, y, z;
		public float3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator float3(Vector3 v) => new float3(v.x, v.y, v.z);
		public override string ToString() => $"float3({x}f, {y}f, {z}f)";
	}

	public struct float4
	{
		public float x, y, z, w;
		public float4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct quaternion
	{
		public float4 value;
		public quaternion(float x, float y, float z, float w) => value = new float4(x, y, z, w);
		public static readonly quaternion identity = new quaternion(0f, 0f, 0f, 1f);
		public static implicit operator quaternion(Quaternion q) => new quaternion(q.x, q.y, q.z, q.w);
	}
}

namespace Unity.Profiling
{
	/// <summary>Names a profiled section; there is no profiler to record it.</summary>
	public struct ProfilerMarker
	{
		public readonly string name;
		public ProfilerMarker(string name) => this.name = name;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { }
}
