using Unity.Collections;
using Unity.Jobs;
using UnityEngine;

namespace meldefen
{
	public class TEST_CountZeroes:MonoBehaviour
	{
		public int[] input;

		void Count()
		{
			// The counter and the input array are both TempJob allocations, so both are released
			// in the finally block even when scheduling throws.
			var counter = new NativeCounterCached( Allocator.TempJob );
			var count = new CountZeros();

			var n_input = new NativeArray<int>( input, Allocator.TempJob );
			count.input = n_input;
			count.counter = counter;
			counter.Count = 0;

			try
			{
				// Schedule() puts the job instance on the job queue.
				JobHandle handle = count.Schedule( input.Length, 8 );
				// The Complete method will not return until the job represented by
				// the handle finishes execution. Effectively, the main thread waits
				// here until the job is done.
				handle.Complete();

				Debug.Log( $"The array countains {counter.Count} zeros" );
			}
			finally
			{
				counter.Dispose();
				n_input.Dispose();
			}
		}


		struct CountZeros:IJobParallelFor
		{
			[ReadOnly]public NativeArray<int> input;
			public NativeCounterCached.Concurrent counter;

			public void Execute( int i )
			{
				if( input[i] == 0 ) counter.Increment();
			}
		}
	}
}
