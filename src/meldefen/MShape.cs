using System.Collections.Generic;
using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// A flat area on the XZ plane: a closed boundary path and closed hole paths cut out of it.
	/// </summary>
	public class MShape
	{
		public MPath boundaryPath;
		public List<MPath> holes;

		public MShape( List<Vector3> boundary ) : this( new MPath( boundary, true ) ) { }

		public MShape( MPath boundary ) : this( boundary, null ) { }

		public MShape( MPath boundary, List<MPath> holes )
		{
			boundaryPath = boundary.isClosed ? boundary : new MPath( boundary.points, true );
			this.holes = new List<MPath>();
			if( holes == null ) return;
			foreach( var h in holes )
				this.holes.Add( h.isClosed ? h : new MPath( h.points, true ) );
		}

		/// <summary> True when pos (seen from above) is inside the boundary and outside every hole. </summary>
		public bool ContainsXZ( Vector3 pos )
		{
			if( !IsInsideXZ( boundaryPath.points, pos ) ) return false;
			foreach( var h in holes )
				if( IsInsideXZ( h.points, pos ) ) return false;
			return true;
		}

		/// <summary>
		/// The point of the shape closest to pos: pos itself when it is inside the shape, else the
		/// nearest point on the boundary or on a hole's outline.
		/// </summary>
		public Vector3 GetClosestPoint( Vector3 pos )
		{
			if( ContainsXZ( pos ) ) return pos;

			var best = ClosestOnOutline( boundaryPath, pos );
			foreach( var h in holes )
			{
				var p = ClosestOnOutline( h, pos );
				if( ( p - pos ).sqrMagnitude < ( best - pos ).sqrMagnitude ) best = p;
			}
			return best;
		}

		static Vector3 ClosestOnOutline( MPath path, Vector3 pos )
		{
			var pts = path.points;
			if( pts.Count == 1 ) return pts[0];
			var best = pts.Count > 0 ? pts[0] : pos;
			for( var i = 0; i < path.IterCount; i++ )
			{
				var p = Math3d.Queries.ProjectPointOnSegment( pts[i], pts[( i + 1 ) % pts.Count], pos );
				if( ( p - pos ).sqrMagnitude < ( best - pos ).sqrMagnitude ) best = p;
			}
			return best;
		}

		/// <summary> Even-odd test of pos against a closed polygon, on the XZ plane. </summary>
		public static bool IsInsideXZ( List<Vector3> polygon, Vector3 pos )
		{
			var inside = false;
			for( int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++ )
			{
				Vector3 a = polygon[i], b = polygon[j];
				if( ( a.z > pos.z ) != ( b.z > pos.z ) &&
				    pos.x < ( b.x - a.x ) * ( pos.z - a.z ) / ( b.z - a.z ) + a.x )
					inside = !inside;
			}
			return inside;
		}
	}
}
