using System.Collections.Generic;
using meldefen.Math3d;
using meldefen.Meshing;
using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Meshes flat areas from shapes: each shape is triangulated with its blend layers (rings offset inward
	/// by blendOffset, blendIterations times), its vertex alpha fades in from the outline over the blend
	/// width, and the vertices can be fitted to the map's heights.
	/// </summary>
	public class MeshAreaConstructor
	{
		public eAlignMode alignVerticesToHeightmap = eAlignMode.None;
		public float blendOffset;
		public int blendIterations;

		private readonly List<MShape> shapes = new List<MShape>();

		public void SetBlendIterations( float blendOffset, int iterations )
		{
			this.blendOffset = Mathf.Abs( blendOffset );
			blendIterations = Mathf.Max( 0, iterations );
		}

		public void AddShapes( List<MShape> shapes )
		{
			this.shapes.AddRange( shapes );
		}

		/// <summary>The meshes of all added shapes, in world positions.</summary>
		public List<Mesh> Generate()
		{
			var ret = new List<Mesh>();
			foreach( var shape in shapes )
			{
				var geo = new TriangleNETGeometry();
				geo.AddMPath( shape.boundaryPath );
				shape.holes?.ForEach( h => geo.AddMPath( h, true ) );
				for( var i = 0; i < blendIterations && blendOffset > 0; i++ )
				{
					var so = new ShapeOffset( -blendOffset * ( i + 1 ) );
					so.AddShape( shape );
					so.Execute();
					if( so.results_ClosedPaths.Count == 0 ) break;
					geo.AddMPaths( so.results_ClosedPaths );
				}
				geo.Generate();

				foreach( var mesh in geo.GetMeshData().ReconstructUnityMesh() )
				{
					var verts = mesh.vertices;
					MeshUtilities.AddBlendingToMesh( mesh, verts, mesh.colors, shape, blendOffset * blendIterations );
					if( alignVerticesToHeightmap == eAlignMode.Full )
					{
						for( var v = 0; v < verts.Length; v++ )
							verts[v].y = MapHeightQueries.GetHeightAt( verts[v] );
						mesh.vertices = verts;
						mesh.RecalculateNormals();
					}
					mesh.RecalculateBounds();
					ret.Add( mesh );
				}
			}
			return ret;
		}
	}
}
