// Part of the stand-in for the Unity engine: compute buffers (real byte storage) and compute shaders (there is no GPU: a dispatch runs no kernel).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Unity.Collections;

namespace UnityEngine
{
	public enum ComputeBufferType { Default = 0, Append = 2, IndirectArguments = 256 }
	public enum ComputeBufferMode { Immutable = 0, SubUpdates = 4 }

	/// <summary>count elements of stride bytes, held in a byte array; data goes in and out as typed copies.</summary>
	public sealed class ComputeBuffer : IDisposable
	{
		byte[] data;
		uint counter;
		Array pending;
		int pendingStart;

		public int count { get; }
		public int stride { get; }

		public ComputeBuffer(int count, int stride) : this(count, stride, ComputeBufferType.Default, ComputeBufferMode.Immutable) { }
		public ComputeBuffer(int count, int stride, ComputeBufferType type) : this(count, stride, type, ComputeBufferMode.Immutable) { }
		public ComputeBuffer(int count, int stride, ComputeBufferType type, ComputeBufferMode usage)
		{
			if (count <= 0 || stride <= 0) throw new ArgumentException("ComputeBuffer count and stride must be positive");
			this.count = count; this.stride = stride;
			data = new byte[count * stride];
		}

		byte[] LiveData => data ?? throw new InvalidOperationException("ComputeBuffer has been released");

		public void SetData<T>(T[] data) where T : struct => SetData(data, 0, 0, data.Length);

		/// <summary>Copies count elements; computeBufferStartIndex counts elements of T.</summary>
		public void SetData<T>(T[] data, int managedBufferStartIndex, int computeBufferStartIndex, int count) where T : struct
			=> MemoryMarshal.AsBytes(data.AsSpan(managedBufferStartIndex, count)).CopyTo(LiveData.AsSpan(computeBufferStartIndex * Unsafe.SizeOf<T>()));

		public void GetData<T>(T[] data) where T : struct => GetData(data, 0, 0, data.Length);

		public void GetData<T>(T[] data, int managedBufferStartIndex, int computeBufferStartIndex, int count) where T : struct
		{
			int size = Unsafe.SizeOf<T>(), from = computeBufferStartIndex * size;
			int n = Math.Min(count, (LiveData.Length - from) / size) * size;
			LiveData.AsSpan(from, n).CopyTo(MemoryMarshal.AsBytes(data.AsSpan(managedBufferStartIndex, count)));
		}

		/// <summary>A writable view of count elements from computeBufferStartIndex, written back by EndWrite.</summary>
		public NativeArray<T> BeginWrite<T>(int computeBufferStartIndex, int count) where T : struct
		{
			var view = new NativeArray<T>(count, Allocator.None);
			GetData(view.m_Array, 0, computeBufferStartIndex, count);
			pending = view.m_Array; pendingStart = computeBufferStartIndex;
			return view;
		}

		public void EndWrite<T>(int countWritten) where T : struct
		{
			if (!(pending is T[] view)) throw new InvalidOperationException("ComputeBuffer.EndWrite without a matching BeginWrite");
			SetData(view, 0, pendingStart, countWritten);
			pending = null;
		}

		public void SetCounterValue(uint counterValue) => counter = counterValue;

		/// <summary>Writes src's append/counter value as a uint at dstOffsetBytes in dst.</summary>
		public static void CopyCount(ComputeBuffer src, ComputeBuffer dst, int dstOffsetBytes)
		{
			_ = src.LiveData;
			BitConverter.TryWriteBytes(dst.LiveData.AsSpan(dstOffsetBytes, 4), src.counter);
		}

		internal uint ReadUInt(int byteOffset) => BitConverter.ToUInt32(LiveData, byteOffset);

		public void Release() => data = null;
		public void Dispose() => Release();
	}

	/// <summary>Kernels are named by the user (the shader's source is not read); values and buffers set on it are held.</summary>
	public class ComputeShader : Object
	{
		public List<string> kernels = new List<string>();
		/// <summary>numthreads of every kernel.</summary>
		public uint[] threadGroupSize = { 64, 1, 1 };
		readonly Dictionary<(int, int), ComputeBuffer> buffers = new Dictionary<(int, int), ComputeBuffer>();
		readonly Dictionary<int, object> values = new Dictionary<int, object>();

		public ComputeShader(params string[] kernelNames) => kernels.AddRange(kernelNames);

		public int FindKernel(string name)
		{
			int k = kernels.IndexOf(name);
			return k >= 0 ? k : throw new ArgumentException($"Kernel '{name}' not found.");
		}

		string KernelName(int kernel) => kernel >= 0 && kernel < kernels.Count ? kernels[kernel] : throw new ArgumentException($"Kernel index ({kernel}) out of range");

		public void GetKernelThreadGroupSizes(int kernelIndex, out uint x, out uint y, out uint z)
		{
			KernelName(kernelIndex);
			x = threadGroupSize[0]; y = threadGroupSize[1]; z = threadGroupSize[2];
		}

		public void SetBuffer(int kernelIndex, string name, ComputeBuffer buffer) => SetBuffer(kernelIndex, Shader.PropertyToID(name), buffer);
		public void SetBuffer(int kernelIndex, int nameID, ComputeBuffer buffer) { KernelName(kernelIndex); buffers[(kernelIndex, nameID)] = buffer; }
		public void SetInt(string name, int val) => values[Shader.PropertyToID(name)] = val;

		public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
			=> Screenout.Line($"ComputeShader.Dispatch {name} kernel={KernelName(kernelIndex)} groups=({threadGroupsX}, {threadGroupsY}, {threadGroupsZ})");
	}
}
