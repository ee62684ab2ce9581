/*
 * Draws per-triangle orientation labels for this object's mesh in the editor. The mesh is looked
 * up lazily from the MeshFilter or MeshCollider and cached until ClearMeshRef. When the object is
 * selected, PrintIndices calls GetUV4s, which orders each triangle's corners by z and marks the
 * triangle + or − by whether u rises from its lowest-z corner to its highest. It draws those marks
 * and the corner ranks as gizmo text. PrintMeshInfo logs counts and copies vertices and triangles
 * into the inspector arrays.
 */
using System;
using System.Linq;
using UnityEngine;

namespace meldefen
{
	public class TEST_UVOrientationDebugger:MonoBehaviour
	{
		public float vertexCrossSize = 1f;
		public float vertexCrossSizeModPer1000m= 5f;
		public int textSize=11;
		public Color textColor=Color.black;


		[Space( 10f )]
		public Vector3[] vertices;
		public int[] tris;

		protected Mesh _mesh;

		protected virtual Mesh mesh
		{
			get
			{
				// The MeshFilter is checked after the collider, so when both exist the filter's
				// mesh wins. The lookup is repeated only while the cached mesh is null.
				if( _mesh == null )
				{
					var meshCol = GetComponent<MeshCollider>();
					if( meshCol != null )
						_mesh = meshCol.sharedMesh;

					var mf = GetComponent<MeshFilter>();
					if( mf != null )
						_mesh = mf.sharedMesh;
				}

				return _mesh;
			}
		}

		public void ClearMeshRef()
		{
			_mesh = null;
		}

		public virtual void PrintMeshInfo()
		{
			UnityEngine.Debug.Log( $"Vertex count:{mesh.vertexCount}" );
			UnityEngine.Debug.Log( $"Tris count:{mesh.triangles.Length}" );
			UnityEngine.Debug.Log( $"UV count:{mesh.uv.Length}" );

			vertices = mesh.vertices;
			tris = mesh.triangles;
		}


		protected virtual void OnDrawGizmosSelected()
		{
			var camDist = WPUtils.GetDistanceToCurrentCamera( transform.position );
			var szMod = vertexCrossSizeModPer1000m * camDist/1000f;
			var size=vertexCrossSize;
			
			// Nothing is drawn when neither component supplies a mesh.
			if( mesh == null ) return;

			PrintIndices( mesh );
		}

		/// <summary>
		/// GetUV4s computes the per-vertex marks and draws the gizmo labels itself.
		/// </summary>
		protected void PrintIndices( Mesh mesh )
		{
			var c = mesh.vertexCount;
			var verts = mesh.vertices;
			var uvs = GetUV4s( mesh );

			for( var i = 0; i < c; i++ )
			{
			}
		}

		/// <summary>
		/// Returns one Vector2 per vertex with x set to 1 or 0. A vertex shared by several
		/// triangles keeps the value from the last triangle that references it. The mesh's uv and
		/// normals arrays must cover every vertex index.
		/// </summary>
		protected Vector2[] GetUV4s( Mesh processedMesh )
		{
			var len = processedMesh.vertexCount;
			var ret = new Vector2[len];

			var uvs = processedMesh.uv;
			var normals = processedMesh.normals;
			var tris_ = processedMesh.triangles;
			var verts_ = processedMesh.vertices;


			var triLen = tris_.Length / 3;

			for( var i_ = 0; i_ < triLen; i_++ )
			{
				var list = new[]
				           {
					           ( verts_[tris_[i_                         * 3 + 0]], tris_[i_ * 3 + 0] ),
					           ( verts_[tris_[( i_                       * 3 + 1 )]], tris_[( i_ * 3 + 1 )] ),
					           ( verts_[tris_[i_                         * 3 + 2]], tris_[i_ * 3 + 2] ),
				           };


				var plane = new Plane( normals[list[0].Item2], list[0].Item1 );
				var llen = list.ToArray();

				var anyNeg = list.Any( vi => vi.Item1.x < 0f );

				// Sorting the copy llen keeps list in triangle order while ranking the corners,
				// e.g. z values 3, 1, 2 give llen as the corners with z 1, 2, 3.
				Array.Sort( llen, ( v1, v2 ) => v1.Item1.z.CompareTo( v2.Item1.z ) );


				// offset true - positive
				// offset false - negative
				var offset = uvs[llen[2].Item2].x > uvs[llen[0].Item2].x;
				// offset is true when u grows from the lowest-z corner to the highest-z corner: u
				// 0.2 at z 1 and 0.8 at z 3 gives x = 1, drawn as "+".
				ret[list[0].Item2] = new Vector2( offset ? 1 : 0, 0 );
				ret[list[1].Item2] = new Vector2( offset ? 1 : 0, 0 );
				ret[list[2].Item2] = new Vector2( offset ? 1 : 0, 0 );

				var avg = ( list[0].Item1 + list[1].Item1 + list[2].Item1 ) / 3;
				
				GizmoText.DrawText( ret[list[0].Item2].x > .5f ? "+" : "-", transform.TransformPoint( avg ),textColor , textSize);
				GizmoText.DrawText( "0", transform.TransformPoint( llen[0].Item1 ), textColor , textSize, i_ * textSize);
				GizmoText.DrawText( "1", transform.TransformPoint( llen[1].Item1 ), textColor , textSize, i_ * textSize);
				GizmoText.DrawText( "2", transform.TransformPoint( llen[2].Item1 ), textColor , textSize, i_ * textSize);
			}

			return ret;
		}
	}
}
