using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Math3d
{
	public static class Queries
	{
		/// <summary>
		/// Bounds of every mesh under go (go's own included), on the world axes but as offsets from go's
		/// pivot, so bounds.min.y is how far the lowest vertex sits below (or above) the pivot.
		/// </summary>
		public static Bounds GetBoundsForMeshHierarchy( GameObject go )
		{
			var pivot = go.transform.position;
			var bounds = new Bounds();
			var any = false;
			foreach( var mf in go.GetComponentsInChildren<MeshFilter>() )
			{
				var mesh = mf.sharedMesh;
				if( mesh == null ) continue;
				foreach( var v in mesh.vertices )
				{
					var p = mf.transform.TransformPoint( v ) - pivot;
					if( any ) bounds.Encapsulate( p );
					else bounds = new Bounds( p, Vector3.zero );
					any = true;
				}
			}
			return bounds;
		}

		/// <summary>
		/// Weights (u, v, w) of p against the triangle a, b, c on the XZ plane, so that
		/// u*a + v*b + w*c = p there; they sum to 1 and are all between 0 and 1 inside the triangle.
		/// </summary>
		public static Vector3 GetBarycentricCoordsXZ( Vector3 p, Vector3 a, Vector3 b, Vector3 c )
		{
			float v0x = b.x - a.x, v0z = b.z - a.z;
			float v1x = c.x - a.x, v1z = c.z - a.z;
			float v2x = p.x - a.x, v2z = p.z - a.z;
			var den = v0x * v1z - v1x * v0z;
			if( Mathf.Abs( den ) < 1e-9f ) return new Vector3( 1f, 0f, 0f );
			var v = ( v2x * v1z - v1x * v2z ) / den;
			var w = ( v0x * v2z - v2x * v0z ) / den;
			return new Vector3( 1f - v - w, v, w );
		}

		/// <summary> The average of the points (zero for none). </summary>
		public static Vector3 GetCenterOfMass( List<Vector3> points )
		{
			if( points == null || points.Count == 0 ) return Vector3.zero;
			var sum = Vector3.zero;
			foreach( var p in points ) sum += p;
			return sum / points.Count;
		}

		/// <summary> The point of segment a-b closest to p. </summary>
		public static Vector3 ProjectPointOnSegment( Vector3 a, Vector3 b, Vector3 p )
		{
			var ab = b - a;
			var sqr = ab.sqrMagnitude;
			if( sqr < 1e-12f ) return a;
			var t = Mathf.Clamp01( Vector3.Dot( p - a, ab ) / sqr );
			return a + ab * t;
		}

		/// <summary> Distance from p to the shape: 0 inside it, else to its nearest outline. </summary>
		public static float DistancePointToMShape( MShape shape, Vector3 p )
		{
			return Vector3.Distance( p, shape.GetClosestPoint( p ) );
		}
	}
}
