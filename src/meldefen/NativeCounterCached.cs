using System;
using System.Threading;
using Unity.Collections;

namespace meldefen
{
	/// <summary>
	/// A counter that the jobs of a parallel-for increment at once, through its Concurrent view.
	/// Copies share the count. Dispose it when done; it cannot be used after that.
	/// </summary>
	public struct NativeCounterCached : IDisposable
	{
		private sealed class Box
		{
			public int count;
			public bool disposed;
		}

		private readonly Box box;

		/// <summary>
		/// The allocator says how long Unity keeps the native memory; here the count lives until
		/// Dispose whichever is given.
		/// </summary>
		public NativeCounterCached( Allocator allocator )
		{
			box = new Box();
		}

		public int Count
		{
			get => Volatile.Read( ref Checked( box ).count );
			set => Volatile.Write( ref Checked( box ).count, value );
		}

		public void Dispose()
		{
			Checked( box ).disposed = true;
		}

		static Box Checked( Box box )
		{
			if( box == null || box.disposed ) throw new ObjectDisposedException( nameof( NativeCounterCached ) );
			return box;
		}

		/// <summary>
		/// The view a job holds; Increment may be called from many threads at once.
		/// </summary>
		public struct Concurrent
		{
			private Box box;

			public void Increment()
			{
				Interlocked.Increment( ref Checked( box ).count );
			}

			public static implicit operator Concurrent( NativeCounterCached counter )
			{
				return new Concurrent { box = counter.box };
			}
		}
	}
}
