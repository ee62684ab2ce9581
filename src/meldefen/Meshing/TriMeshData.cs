using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Meshing
{
	/// <summary>
	/// The triangles a TriangleNETGeometry produced, with shared vertices, facing up (+Y).
	/// </summary>
	public class TriMeshData
	{
		/// <summary>Vertices per Unity mesh (16-bit indices).</summary>
		public const int MAX_VERTICES_PER_MESH = 65000;

		public readonly List<Vector3> vertices = new List<Vector3>();
		public readonly List<int> triangles = new List<int>();

		private readonly Dictionary<Vector3, int> indexOf = new Dictionary<Vector3, int>();

		public void AddTriangle( Vector3 a, Vector3 b, Vector3 c )
		{
			// Unity's front faces wind clockwise seen from above.
			if( Vector3.Cross( b - a, c - a ).y < 0 ) ( b, c ) = ( c, b );
			triangles.Add( IndexOf( a ) );
			triangles.Add( IndexOf( b ) );
			triangles.Add( IndexOf( c ) );
		}

		/// <summary>
		/// Builds Unity meshes from the triangles: one mesh, or several when the vertices exceed what one
		/// mesh may index. Normals point up, uv is the XZ position, colors are white.
		/// </summary>
		public List<Mesh> ReconstructUnityMesh()
		{
			var ret = new List<Mesh>();
			var verts = new List<Vector3>();
			var tris = new List<int>();
			var map = new Dictionary<int, int>();
			for( var t = 0; t < triangles.Count; t += 3 )
			{
				if( verts.Count + 3 > MAX_VERTICES_PER_MESH )
				{
					ret.Add( BuildMesh( verts, tris ) );
					verts = new List<Vector3>();
					tris = new List<int>();
					map.Clear();
				}

				for( var k = 0; k < 3; k++ )
				{
					var src = triangles[t + k];
					if( !map.TryGetValue( src, out var dst ) )
					{
						dst = map[src] = verts.Count;
						verts.Add( vertices[src] );
					}
					tris.Add( dst );
				}
			}

			if( tris.Count > 0 ) ret.Add( BuildMesh( verts, tris ) );
			return ret;
		}

		private int IndexOf( Vector3 v )
		{
			if( !indexOf.TryGetValue( v, out var i ) )
			{
				i = indexOf[v] = vertices.Count;
				vertices.Add( v );
			}
			return i;
		}

		private static Mesh BuildMesh( List<Vector3> verts, List<int> tris )
		{
			var mesh = new Mesh();
			mesh.vertices = verts.ToArray();
			mesh.triangles = tris.ToArray();
			mesh.normals = verts.ConvertAll( v => Vector3.up ).ToArray();
			mesh.uv = verts.ConvertAll( v => new Vector2( v.x, v.z ) ).ToArray();
			mesh.colors = verts.ConvertAll( v => Color.white ).ToArray();
			mesh.RecalculateBounds();
			return mesh;
		}
	}
}
