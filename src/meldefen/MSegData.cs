using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// One segment of a path walked by MPathWalker.
	/// </summary>
	public class MSegData
	{
		/// <summary> Index of the segment (and of its start point) in the path. </summary>
		public int index;
		public Vector3 start;
		public Vector3 end;
		public Vector3 mid;
		public Vector3 dir;
		public float length;
		/// <summary> Distance along the path at the segment's start. </summary>
		public float startDist;

		public MSegData( int index, Vector3 start, Vector3 end, float startDist )
		{
			this.index = index;
			this.start = start;
			this.end = end;
			this.startDist = startDist;
			mid = ( start + end ) * 0.5f;
			length = Vector3.Distance( start, end );
			dir = length > 0f ? ( end - start ) / length : Vector3.zero;
		}

		public float endDist => startDist + length;

		/// <summary> Point at distance d from the segment's start (clamped to the segment). </summary>
		public Vector3 PointAt( float d )
		{
			return start + dir * Mathf.Clamp( d, 0f, length );
		}

		/// <summary> Distance from the start of the point of the segment closest to pos. </summary>
		public float ProjectDist( Vector3 pos )
		{
			return Mathf.Clamp( Vector3.Dot( pos - start, dir ), 0f, length );
		}
	}
}
