// Part of the stand-in for the Unity engine: native arrays, jobs (run on the calling thread when scheduled) and Burst's attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Collections
{
	public enum Allocator { Invalid = 0, None = 1, Temp = 2, TempJob = 3, Persistent = 4 }
	public enum NativeArrayOptions { UninitializedMemory = 0, ClearMemory = 1 }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)] public sealed class ReadOnlyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)] public sealed class WriteOnlyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class NativeDisableParallelForRestrictionAttribute : Attribute { }

	/// <summary>A managed array behind a struct handle: copies of the handle share the elements, as in Unity.</summary>
	public struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct
	{
		internal T[] m_Array;

		public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory)
		{
			if (length < 0) throw new ArgumentOutOfRangeException(nameof(length));
			m_Array = new T[length];
		}

		public NativeArray(T[] array, Allocator allocator) => m_Array = (T[])array.Clone();

		T[] A => m_Array ?? throw new ObjectDisposedException("The NativeArray has been deallocated or was never allocated");
		public T this[int index] { get => A[index]; set => A[index] = value; }
		public int Length => A.Length;
		public bool IsCreated => m_Array != null;

		public void Dispose()
		{
			if (m_Array == null) throw new InvalidOperationException("The NativeArray can not be Disposed because it was not allocated with a valid allocator.");
			m_Array = null;
		}

		public T[] ToArray() => (T[])A.Clone();
		public void CopyFrom(T[] array) => Copy(array, this);
		public void CopyFrom(NativeArray<T> array) => Copy(array, this);
		public void CopyTo(T[] array) => Copy(this, array);
		public void CopyTo(NativeArray<T> array) => Copy(this, array);

		public static void Copy(NativeArray<T> src, T[] dst) => Array.Copy(src.A, dst, src.Length);
		public static void Copy(T[] src, NativeArray<T> dst) => Array.Copy(src, dst.A, src.Length);
		public static void Copy(NativeArray<T> src, NativeArray<T> dst) => Array.Copy(src.A, dst.A, src.Length);

		public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)A).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace Unity.Jobs
{
	public interface IJob { void Execute(); }
	public interface IJobParallelFor { void Execute(int index); }

	/// <summary>A finished job: the stand-in runs a job when it is scheduled.</summary>
	public struct JobHandle
	{
		public bool IsCompleted => true;
		public void Complete() { }
		public static JobHandle CombineDependencies(JobHandle job0, JobHandle job1) => default;
		public static JobHandle CombineDependencies(JobHandle job0, JobHandle job1, JobHandle job2) => default;
	}

	public static class IJobExtensions
	{
		public static JobHandle Schedule<T>(this T jobData, JobHandle dependsOn = default) where T : struct, IJob { jobData.Execute(); return default; }
		public static void Run<T>(this T jobData) where T : struct, IJob => jobData.Execute();
	}

	public static class IJobParallelForExtensions
	{
		/// <summary>Runs Execute for every index, in order, on the calling thread.</summary>
		public static JobHandle Schedule<T>(this T jobData, int arrayLength, int innerloopBatchCount, JobHandle dependsOn = default) where T : struct, IJobParallelFor
		{
			for (int i = 0; i < arrayLength; i++) jobData.Execute(i);
			return default;
		}

		public static void Run<T>(this T jobData, int arrayLength) where T : struct, IJobParallelFor => Schedule(jobData, arrayLength, 1);
	}
}

namespace Unity.Burst
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Assembly)]
	public sealed class BurstCompileAttribute : Attribute { }
}

namespace UnityEngine.Jobs
{
	public interface IJobParallelForTransform { void Execute(int index, TransformAccess transform); }

	/// <summary>A job's access to one transform.</summary>
	public struct TransformAccess
	{
		readonly Transform t;
		internal TransformAccess(Transform t) => this.t = t;
		public bool isValid => t != null;
		public Vector3 position { get => t.position; set => t.position = value; }
		public Quaternion rotation { get => t.rotation; set => t.rotation = value; }
		public Vector3 localPosition { get => t.localPosition; set => t.localPosition = value; }
		public Matrix4x4 localToWorldMatrix => t.localToWorldMatrix;
	}

	public struct TransformAccessArray : IDisposable
	{
		List<Transform> list;

		public TransformAccessArray(int capacity, int desiredJobCount = -1) => list = new List<Transform>(capacity);
		public TransformAccessArray(Transform[] transforms, int desiredJobCount = -1) => list = new List<Transform>(transforms);

		List<Transform> L => list ?? throw new InvalidOperationException("The TransformAccessArray has been deallocated or was never allocated");
		public bool isCreated => list != null;
		public int length => L.Count;
		public Transform this[int index] { get => L[index]; set => L[index] = value; }
		public void Add(Transform transform) => L.Add(transform);

		public void RemoveAtSwapBack(int index)
		{
			int last = L.Count - 1;
			list[index] = list[last];
			list.RemoveAt(last);
		}

		public void Dispose()
		{
			_ = L;
			list = null;
		}
	}

	public static class IJobParallelForTransformExtensions
	{
		/// <summary>Runs Execute for every transform of the array, in order, on the calling thread.</summary>
		public static Unity.Jobs.JobHandle Schedule<T>(this T jobData, TransformAccessArray transforms, Unity.Jobs.JobHandle dependsOn = default) where T : struct, IJobParallelForTransform
		{
			for (int i = 0; i < transforms.length; i++) jobData.Execute(i, new TransformAccess(transforms[i]));
			return default;
		}
	}
}
