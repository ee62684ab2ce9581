using System.Collections.Generic;
using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// A polyline of world points, open or closed (a closed path joins its last point back to the first).
	/// </summary>
	public class MPath
	{
		public List<Vector3> points;
		public bool isClosed;

		public MPath( List<Vector3> points ) : this( points, false ) { }

		public MPath( List<Vector3> points, bool closed )
		{
			this.points = points == null ? new List<Vector3>() : new List<Vector3>( points );
			isClosed = closed;
		}

		public int Count => points.Count;

		/// <summary>
		/// Number of segments: Count - 1 for an open path, Count for a closed one (the last joins the first).
		/// </summary>
		public int IterCount
		{
			get
			{
				if( points.Count < 2 ) return 0;
				return isClosed ? points.Count : points.Count - 1;
			}
		}

		public Vector3 First => points[0];

		public Vector3 Last => points[points.Count - 1];

		/// <summary>
		/// Sum of the segment lengths, the closing segment included for a closed path.
		/// </summary>
		public float length
		{
			get
			{
				var l = 0f;
				for( var i = 0; i < IterCount; i++ )
					l += Vector3.Distance( points[i], points[( i + 1 ) % points.Count] );
				return l;
			}
		}

		/// <summary>
		/// Points spread evenly along the path, the spacing being the one nearest to step that divides
		/// the length evenly. An open path gives both ends; a closed one does not repeat its start.
		/// </summary>
		public List<Vector3> GetRegularPoints( float step )
		{
			var output = new List<Vector3>();
			if( points.Count == 0 ) return output;

			var l = length;
			if( step <= 0f || l <= 0f )
			{
				output.Add( First );
				return output;
			}

			var walker = new MPathWalker( this );
			var parts = Mathf.Max( 1, Mathf.RoundToInt( l / step ) );
			var realStep = l / parts;
			var count = isClosed ? parts : parts + 1;
			for( var i = 0; i < count; i++ )
				output.Add( walker.Walk( Mathf.Min( i * realStep, l ) ) );

			return output;
		}
	}
}
