// Part of the stand-in for the Unity engine: native arrays, jobs (run on the calling thread when scheduled) and Burst's attribute.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
	public enum Allocator { None = 1, TempJob = 3 }
	public enum NativeArrayOptions { ClearMemory = 1 }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)] public sealed class ReadOnlyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter)] public sealed class WriteOnlyAttribute : Attribute { }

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

		T[] LiveArray => m_Array ?? throw new ObjectDisposedException("The NativeArray has been deallocated or was never allocated");
		public T this[int index] { get => LiveArray[index]; set => LiveArray[index] = value; }
		public int Length => LiveArray.Length;

		public void Dispose()
		{
			if (m_Array == null) throw new InvalidOperationException("The NativeArray can not be Disposed because it was not allocated with a valid allocator.");
			m_Array = null;
		}

		public static void Copy(NativeArray<T> src, T[] dst) => Array.Copy(src.LiveArray, dst, src.Length);

		public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)LiveArray).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}

namespace Unity.Jobs
{
	public interface IJobParallelFor { void Execute(int index); }

	/// <summary>A finished job: the stand-in runs a job when it is scheduled.</summary>
	public struct JobHandle
	{
		public void Complete() { }
	}

	public static class IJobParallelForExtensions
	{
		/// <summary>Runs Execute for every index, in order, on the calling thread.</summary>
		public static JobHandle Schedule<T>(this T jobData, int arrayLength, int innerloopBatchCount, JobHandle dependsOn = default) where T : struct, IJobParallelFor
		{
			// dependsOn and innerloopBatchCount are ignored: Unity runs the job only after
			// dependsOn completes and gives worker threads the indices in batches of
			// innerloopBatchCount, while this stub runs every index before returning.
			for (int i = 0; i < arrayLength; i++) jobData.Execute(i);
			return default;
		}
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
		public Matrix4x4 localToWorldMatrix => t.localToWorldMatrix;
	}

	public struct TransformAccessArray : IDisposable
	{
		List<Transform> list;

		public TransformAccessArray(int capacity, int desiredJobCount = -1) => list = new List<Transform>(capacity);

		List<Transform> LiveList => list ?? throw new InvalidOperationException("The TransformAccessArray has been deallocated or was never allocated");
		public int length => LiveList.Count;
		public bool isCreated => list != null;
		public void Add(Transform transform) => LiveList.Add(transform);

		public void RemoveAtSwapBack(int index)
		{
			int last = LiveList.Count - 1;
			list[index] = list[last];
			list.RemoveAt(last);
		}

		public void Dispose()
		{
			_ = LiveList;
			list = null;
		}
	}
}
