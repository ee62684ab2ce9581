/*
 * While displayTris is set, draws every triangle of the object's MeshFilter shared mesh as three
 * yellow gizmo lines, placed in world space through this object's transform.
 */
using UnityEngine;

namespace meldefen.Meshing
{
	/// <summary>Draws the edges of its object's mesh triangles as gizmos.</summary>
	public class MeshDebugger : MonoBehaviour
	{
		public bool displayTris;

		private void OnDrawGizmos()
		{
			var mf = GetComponent<MeshFilter>();
			if( !displayTris || mf == null || mf.sharedMesh == null ) return;

			var verts = mf.sharedMesh.vertices;
			var tris = mf.sharedMesh.triangles;
			Gizmos.color = Color.yellow;
			// Any trailing index count short of three is skipped.
			for( var i = 0; i + 2 < tris.Length; i += 3 )
			{
				for( var k = 0; k < 3; k++ )
				{
					Gizmos.DrawLine( transform.TransformPoint( verts[tris[i + k]] ),
					                 transform.TransformPoint( verts[tris[i + ( k + 1 ) % 3]] ) );
				}
			}
		}
	}
}
