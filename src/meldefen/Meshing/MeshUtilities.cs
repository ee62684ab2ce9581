using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace meldefen.Meshing
{
	public static class MeshUtilities
	{
		/// <summary>What UVCoordinatesByBounds divides each axis by: its own size (stretching), or the larger or
		/// the smaller of the two sizes (square texels).</summary>
		public enum eAxisSizeMethod
		{
			Independent,
			Larger,
			Smaller
		}

		/// <summary>
		/// Writes the blend into the vertex colors' alpha: 0 on the shape's outline (boundary and holes),
		/// rising to 1 at |blendDistance| inside it. A zero distance leaves every vertex opaque.
		/// </summary>
		public static void AddBlendingToMesh( Mesh mesh, Vector3[] verts, Color[] colors, MShape shape, float blendDistance )
		{
			if( colors == null || colors.Length != verts.Length )
				colors = Enumerable.Repeat( Color.white, verts.Length ).ToArray();

			var rings = new List<MPath> { shape.boundaryPath };
			if( shape.holes != null ) rings.AddRange( shape.holes );
			var range = Mathf.Abs( blendDistance );

			for( var i = 0; i < verts.Length; i++ )
			{
				var d = rings.Min( r => DistanceToRingXZ( r.points, verts[i] ) );
				colors[i].a = range > 0 ? Mathf.Clamp01( d / range ) : 1f;
			}

			mesh.colors = colors;
		}

		/// <summary>Same vertices, triangles, normals, uvs and colors.</summary>
		public static bool MeshesEqual( Mesh a, Mesh b )
		{
			if( ReferenceEquals( a, b ) ) return true;
			if( a == null || b == null ) return false;
			return a.vertices.SequenceEqual( b.vertices ) && a.triangles.SequenceEqual( b.triangles ) &&
			       a.normals.SequenceEqual( b.normals ) && a.uv.SequenceEqual( b.uv ) && a.colors.SequenceEqual( b.colors );
		}

		/// <summary>UVs from the points' XZ bounds, (0,0) at the bounds' minimum corner.</summary>
		public static Vector2[] UVCoordinatesByBounds( List<Vector3> points, eAxisSizeMethod method )
		{
			if( points.Count == 0 ) return new Vector2[0];
			var min = new Vector2( points.Min( p => p.x ), points.Min( p => p.z ) );
			var size = new Vector2( points.Max( p => p.x ), points.Max( p => p.z ) ) - min;
			if( method == eAxisSizeMethod.Larger ) size = Vector2.one * Mathf.Max( size.x, size.y );
			if( method == eAxisSizeMethod.Smaller ) size = Vector2.one * Mathf.Min( size.x, size.y );
			size = new Vector2( Mathf.Max( size.x, 1e-6f ), Mathf.Max( size.y, 1e-6f ) );

			return points.Select( p => new Vector2( ( p.x - min.x ) / size.x, ( p.z - min.y ) / size.y ) ).ToArray();
		}

		private static float DistanceToRingXZ( List<Vector3> ring, Vector3 p )
		{
			var best = float.MaxValue;
			var q = p._XZ();
			for( var i = 0; i < ring.Count; i++ )
				best = Mathf.Min( best, Vector3.Distance( q, Math3d.Queries.ProjectPointOnSegment( ring[i]._XZ(), ring[( i + 1 ) % ring.Count]._XZ(), q ) ) );
			return best;
		}
	}
}
