using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using Unity.Mathematics;
using UnityEngine;

namespace meldefen
{
	[System.Serializable]
	public struct Edge
	{
		public Vector3 start;
		public Vector3 end;

		public Edge( Vector3 start, Vector3 end )
		{
			this.start = start;
			this.end = end;
		}
	}


	/// <summary>
	/// This owns both native arrays, and Dispose releases them together.
	/// </summary>
	public struct LOSJobData
	{
		public NativeArray<Edge> edges;
		public NativeArray<Vector3> hits;

		public void Dispose()
		{
			edges.Dispose();
			hits.Dispose();
		}
	}

	[BurstCompile]
	public struct HasLOSJob:IJobParallelFor
	{
		[ReadOnly]NativeArray<Edge> edges;
		public Vector3 from;
		public Vector3 to;
		/// <summary>
		/// Only hit indices are written, so the other slots keep whatever the array held when it
		/// was allocated.
		/// </summary>
		[WriteOnly]NativeArray<Vector3> hits;

		public NativeCounterCached.Concurrent counter;

		public HasLOSJob( LOSJobData natData, NativeCounterCached counter, Vector3 from, Vector3 to )
		{
			this.edges = natData.edges;
			this.hits = natData.hits;
			this.from = from;
			this.to = to;
			this.counter = counter;
		}

		public void Execute( int index )
		{
			var edge = edges[index];

			if( SegmentSegmentIntersection( edge.start, edge.end, from, to, out var point ) )
			{
				hits[index] = point;
				counter.Increment();
			}
		}

		public bool SegmentSegmentIntersection( Vector3 p1, Vector3 p2, Vector3 q1, Vector3 q2, out Vector3 intersection,
		                                        bool considerCollinearOverlapAsIntersect = true)
		{
			intersection = new Vector3();

			// the direction from start to end
			var r = p2 - p1;
			var s = q2 - q1;
			
			// This is the 2D cross product of the two directions; zero means the segments are
			// parallel.
			var rcs = KLVCross( r, s );
			var qpr = KLVCross( q1 - p1, r );



			// If r × s = 0 and (q − p) × r = 0, then the two lines are collinear.
			if( Mathf.Abs( rcs ) < Mathf.Epsilon && Mathf.Abs(qpr) < Mathf.Epsilon)
			{
				// An overlapping collinear pair counts as a hit, but the intersection point is
				// left at zero.
				if( considerCollinearOverlapAsIntersect )
				{
					// If either 0 ≤ (q − p) · r ≤ r · r or 0 ≤ (p − q) · s ≤ s · s
					// then the two lines are overlapping,
					if( ( 0 <= Vector3.Dot( q1 - p1, r ) && Vector3.Dot( q1 - p1, r ) <= Vector3.Dot( r, r ) ) ||
					    ( 0 <= Vector3.Dot( p1 - q1, s ) && Vector3.Dot( p1 - q1, s ) <= Vector3.Dot( s, s ) ) )
						return true;
				}


				return false;
			}

			// If r × s = 0 and (q − p) × r != 0, then the two lines are parallel and non-intersecting.
			if( Mathf.Abs( rcs ) < Mathf.Epsilon && Mathf.Abs( qpr ) >= Mathf.Epsilon )
			{
				return false;
			}


			// t = (q − p) × s / (r × s)
			var t = KLVCross( q1 - p1, s ) / rcs;

			// u = (q − p) × r / (r × s)
			var u = KLVCross( q1 - p1, r ) / rcs;

			// If r × s != 0 and 0 ≤ t ≤ 1 and 0 ≤ u ≤ 1,
			// the two line segments meet at the point p + t r = q + u s.
			if( Mathf.Abs( rcs ) >= Mathf.Epsilon && ( 0 <= t && t <= 1 ) && ( 0 <= u && u <= 1 ) )
			{
				// We can calculate the intersection point using either t or u.
				intersection = p1 + ( r * ( float )t );

				return true;
			}

			// Otherwise, the two line segments are not parallel but do not intersect.
			return false;
		}

		/// <summary>
		/// A 2D cross product on XZ that ignores y; for example, (1,0,0)×(0,0,1) = 1.
		/// </summary>
		public float KLVCross( Vector3 a, Vector3 b )
		{
			return a.x * b.z - a.z * b.x;
		}
	}
}
