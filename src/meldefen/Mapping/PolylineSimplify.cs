using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Drops the points of a polyline that add less than a tolerance to its outline
	/// (Ramer-Douglas-Peucker).
	/// </summary>
	public static class PolylineSimplify
	{
		/// <summary>
		/// The polyline without the points closer than tolerance to the simplified line; the first
		/// and last points are always kept. hard first also merges runs of points closer than
		/// tolerance to each other, which simplifies further.
		/// </summary>
		public static List<Vector3> SimplifyPoints( this List<Vector3> points, float tolerance, bool hard = false )
		{
			if( points == null || points.Count < 3 || tolerance <= 0f ) return points == null ? new List<Vector3>() : new List<Vector3>( points );

			var pts = hard ? RadialDistance( points, tolerance ) : points;
			var keep = new bool[pts.Count];
			keep[0] = keep[pts.Count - 1] = true;
			DouglasPeucker( pts, 0, pts.Count - 1, tolerance * tolerance, keep );

			var output = new List<Vector3>();
			for( var i = 0; i < pts.Count; i++ )
				if( keep[i] ) output.Add( pts[i] );
			return output;
		}

		static List<Vector3> RadialDistance( List<Vector3> points, float tolerance )
		{
			var sqrTol = tolerance * tolerance;
			var output = new List<Vector3> { points[0] };
			var last = points[points.Count - 1];
			for( var i = 1; i < points.Count - 1; i++ )
			{
				if( ( points[i] - output[output.Count - 1] ).sqrMagnitude >= sqrTol )
					output.Add( points[i] );
			}
			output.Add( last );
			return output;
		}

		static void DouglasPeucker( List<Vector3> pts, int first, int last, float sqrTol, bool[] keep )
		{
			var maxSqr = sqrTol;
			var index = -1;
			for( var i = first + 1; i < last; i++ )
			{
				var proj = Math3d.Queries.ProjectPointOnSegment( pts[first], pts[last], pts[i] );
				var sqr = ( pts[i] - proj ).sqrMagnitude;
				if( sqr > maxSqr )
				{
					maxSqr = sqr;
					index = i;
				}
			}
			if( index < 0 ) return;
			keep[index] = true;
			DouglasPeucker( pts, first, index, sqrTol, keep );
			DouglasPeucker( pts, index, last, sqrTol, keep );
		}
	}
}
