using System.Collections.Generic;
using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// Walks along an MPath by distance. Walking never passes the ends of an open path (it stops
	/// there); on a closed path it goes round the loop.
	/// </summary>
	public class MPathWalker
	{
		const float EPSILON = 0.0001f;

		public List<MPointData> pointDatas = new List<MPointData>();
		public List<MSegData> segDatas = new List<MSegData>();
		public float length;

		readonly MPath path;

		public MPathWalker( MPath path )
		{
			this.path = new MPath( path.points, path.isClosed );
			Rebuild();
		}

		void Rebuild()
		{
			pointDatas.Clear();
			segDatas.Clear();
			var pts = path.points;
			var d = 0f;
			for( var i = 0; i < pts.Count; i++ )
			{
				pointDatas.Add( new MPointData( pts[i], d ) );
				if( i >= path.IterCount ) continue;
				var seg = new MSegData( i, pts[i], pts[( i + 1 ) % pts.Count], d );
				segDatas.Add( seg );
				d += seg.length;
			}
			length = d;
		}

		/// <summary>
		/// Point at distance dist along the path, measured from the start, or from the end when
		/// fromStart is false.
		/// </summary>
		public Vector3 Walk( float dist, bool fromStart = true )
		{
			if( pointDatas.Count == 0 ) return Vector3.zero;
			return PointAtDist( fromStart ? dist : length - dist );
		}

		/// <summary>
		/// Point reached by walking dist (negative: backwards) from the point of the path closest to refPos.
		/// </summary>
		public Vector3 Walk( Vector3 refPos, float dist )
		{
			if( pointDatas.Count == 0 ) return Vector3.zero;
			return PointAtDist( DistAlong( refPos ) + dist );
		}

		/// <summary> The point of the path closest to pos. </summary>
		public Vector3 Align( Vector3 pos )
		{
			if( segDatas.Count == 0 ) return pointDatas.Count > 0 ? pointDatas[0].pos : pos;
			var seg = ClosestSeg( pos );
			return seg.PointAt( seg.ProjectDist( pos ) );
		}

		/// <summary>
		/// The segment pos belongs to. With assignAlongAxis, only segments alongside which pos lies
		/// (its projection on the segment's axis falls inside the segment) are candidates, the one
		/// with the nearest axis winning; otherwise (or when none is alongside) the nearest segment.
		/// </summary>
		public MSegData GetSegData( Vector3 pos, bool assignAlongAxis )
		{
			if( segDatas.Count == 0 ) return null;
			if( assignAlongAxis )
			{
				MSegData best = null;
				var bestDist = float.MaxValue;
				foreach( var seg in segDatas )
				{
					var t = Vector3.Dot( pos - seg.start, seg.dir );
					if( t < 0f || t > seg.length ) continue;
					var dist = Vector3.Distance( pos, seg.start + seg.dir * t );
					if( dist < bestDist )
					{
						bestDist = dist;
						best = seg;
					}
				}
				if( best != null ) return best;
			}
			return ClosestSeg( pos );
		}

		/// <summary>
		/// Adds pos to the path as a point of the segment nearest to it; a point already on the
		/// path is not added twice.
		/// </summary>
		public void InsertPoint( Vector3 pos )
		{
			foreach( var pd in pointDatas )
				if( ( pd.pos - pos ).sqrMagnitude < EPSILON * EPSILON ) return;

			if( segDatas.Count == 0 )
				path.points.Add( pos );
			else
				path.points.Insert( ClosestSeg( pos ).index + 1, pos );
			Rebuild();
		}

		/// <summary>
		/// The part of the path from `from` to `to` (both taken at their closest points on the path),
		/// walking with the path's direction when forward, against it otherwise. On an open path a `to`
		/// lying behind the walk gives the from point alone; on a closed one the walk goes round the seam.
		/// </summary>
		public MPath WalkAndTake( Vector3 from, Vector3 to, bool forward )
		{
			var output = new List<Vector3>();
			if( pointDatas.Count == 0 ) return new MPath( output );

			var dFrom = DistAlong( from );
			var dTo = DistAlong( to );
			if( path.isClosed )
			{
				if( forward && dTo < dFrom ) dTo += length;
				if( !forward && dTo > dFrom ) dTo -= length;
			}
			else
				dTo = forward ? Mathf.Max( dTo, dFrom ) : Mathf.Min( dTo, dFrom );

			output.Add( PointAtDist( dFrom ) );
			// inner points, walked in order; on a closed path they repeat every length
			var n = pointDatas.Count;
			var lap = path.isClosed ? 1 : 0;
			for( var k = -lap; k <= lap; k++ )
			{
				for( var j = 0; j < n; j++ )
				{
					var i = forward ? j : n - 1 - j;
					var kk = forward ? k : -k;
					var d = pointDatas[i].dist + kk * length;
					var inside = forward ? d > dFrom && d < dTo : d < dFrom && d > dTo;
					if( inside ) AddDistinct( output, pointDatas[i].pos );
				}
			}
			AddDistinct( output, PointAtDist( dTo ) );
			return new MPath( output );
		}

		static void AddDistinct( List<Vector3> list, Vector3 p )
		{
			if( list.Count > 0 && ( list[list.Count - 1] - p ).sqrMagnitude < EPSILON * EPSILON ) return;
			list.Add( p );
		}

		/// <summary> Distance along the path of the point closest to pos. </summary>
		float DistAlong( Vector3 pos )
		{
			if( segDatas.Count == 0 ) return 0f;
			var seg = ClosestSeg( pos );
			return seg.startDist + seg.ProjectDist( pos );
		}

		MSegData ClosestSeg( Vector3 pos )
		{
			MSegData best = null;
			var bestDist = float.MaxValue;
			foreach( var seg in segDatas )
			{
				var dist = ( seg.PointAt( seg.ProjectDist( pos ) ) - pos ).sqrMagnitude;
				if( dist < bestDist )
				{
					bestDist = dist;
					best = seg;
				}
			}
			return best;
		}

		/// <summary> Point at distance d along the path: clamped to the ends of an open path, wrapped on a closed one. </summary>
		Vector3 PointAtDist( float d )
		{
			if( segDatas.Count == 0 ) return pointDatas[0].pos;
			d = path.isClosed && length > 0f ? Mathf.Repeat( d, length ) : Mathf.Clamp( d, 0f, length );
			foreach( var seg in segDatas )
				if( d <= seg.endDist ) return seg.PointAt( d - seg.startDist );
			return segDatas[segDatas.Count - 1].end;
		}
	}
}
