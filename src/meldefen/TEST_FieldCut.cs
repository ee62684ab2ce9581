/*
 * Cuts a square around a reference point against the aggregator's tight hill cut shapes and builds
 * a group of mesh objects for each resulting field under a folder. UpdateMesh refreshes the shared
 * area data, clears the folder, then for each field TriangulatePath feeds the boundary, holes and
 * optional offset layers into a TriangleNET geometry. PostProcessPerPathMesh then applies blending
 * to each reconstructed mesh. iterations and blendStep drive both the layering and the blend
 * amount: a positive blendStep first offsets the shape, and the layers are then generated with the
 * step's negation.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen.Mapping;
using meldefen.Math3d;
using meldefen.Meshing;
using UnityEngine;

namespace meldefen
{
	public class TEST_FieldCut:MonoBehaviour
	{
		public int iterations = 1;
		public float blendStep = -5f;

		public GameObject refPoint;
		public float side=250f;
		public GameObject meshFolder;
		public Material mat;
		public int meshToUse;

		/// <summary>
		/// The area data is refreshed before cutting so CutShape sees current hill shapes. The
		/// folder's old children are destroyed immediately so they do not remain alongside the new
		/// meshes.
		/// </summary>
		void UpdateMesh()
		{
			AreaDataAggregator.active.UpdateData();
			var localShape = new MShape( Construct.MakeRectangle( refPoint.transform.position,side,side ) );

			var fields=AreaDataAggregator.active.CutShape( localShape.AsList(), AreaDataAggregator.active.hillCutShapes_Tight );
			meshFolder.transform.ClearChildrenImmediate();
			foreach( var f in fields )
			{
				var meshes = TriangulatePath( f );
				var objs=new MeshObjectGenerator( "mesh", 0, meshes, mat ).Generate();
				objs.ForEach( o => o.transform.position = meshFolder.transform.position );
				objs.ForEach( o => o.transform.SetParent( meshFolder.transform ) );
				objs.ForEach( o => o.AddComponent<MeshDebugger>().displayTris = true );
			}
		}


		protected virtual List<Mesh> TriangulatePath( MShape mShape )
		{
			var geo = new TriangleNETGeometry();
			// The preprocessing pass runs only when blendStep is positive and there is at least
			// one iteration; otherwise the shape is copied unchanged. s is always the negative
			// magnitude, so a blendStep of 5 or -5 both give s = -5.
			var ss =  blendStep > 0 && iterations > 0
					          ? PreprocessShapeForPositiveBlendStep( mShape, blendStep )
					          : new MShape( mShape.boundaryPath, mShape.holes );

			geo.AddMPath( ss.boundaryPath );
			ss.holes.ForEach( h => geo.AddMPath( h, true ) );
			float s = blendStep > 0 ? -blendStep : blendStep;
			var list = GenerateBlendLayers( ss, iterations, s );
			geo.AddMPaths( list );
			geo.Generate();

			var meshes = geo.GetMeshData().ReconstructUnityMesh();

			for( var i = 0; i < meshes.Count; i++ )
			{
				// Blending is applied against the original mShape, not the preprocessed shape ss.
				meshes[i] = PostProcessPerPathMesh( meshes[i], mShape );
			}

			return meshes;
		}

		protected MShape PreprocessShapeForPositiveBlendStep( MShape shape, float blendStep )
		{
			// if we are going to blend positive
			// then we shrink the boundary by blendStep
			var upath = ClipperLibHelpers.Offset( shape.boundaryPath, blendStep )[0].boundaryPath;

			// if we are going to blend positive
			// then we expand the holes by blendStep
			var holes = shape.holes.Select( h => ClipperLibHelpers.Offset( h, -blendStep ) )
				.ToList();

			// A hole whose offset yields nothing is dropped, and only the first result path of
			// each remaining hole is kept, as with the boundary above.
			holes.RemoveAll( s => s == null || s.Count == 0 );

			var hpaths = holes.Select( h => h[0].boundaryPath ).ToList();
			return new MShape( upath, hpaths );
		}

		protected List<MPath> GenerateBlendLayers( MShape shape, int blendIterations, float blendStep )
		{
			// A zero step returns an empty list. Layer i is offset by blendStep*(i+1): a step of
			// -5 with 3 iterations gives offsets -5, -10 and -15, and the loop stops early once an
			// offset leaves no closed paths.
			if( blendStep > 0 )
				throw new UnityException(
					$"MACException: BlendStep in layering must be negative. BlendStep: {blendStep}" );

			var allShapeLayerPaths = new List<MPath>();
			if( blendStep == 0 ) return allShapeLayerPaths;

			for( int i = 0; i < blendIterations; i++ )
			{
				var cof = new ShapeOffset( blendStep * ( i + 1 ) );

				cof.AddShape( shape );
				cof.Execute();

				if( cof.results_ClosedPaths.Count == 0 ) break;
				allShapeLayerPaths.AddRange( cof.results_ClosedPaths );
			}

			return allShapeLayerPaths;
		}


		private void OnDrawGizmos()
		{
			// Outlines the cut square as an XZ box of width side centred on the reference point.
			Visualizer.basics().BoundsXZ( new Bounds( refPoint.transform.position,
			                                          Vector3.one*side ), Color.red);
		}

		protected virtual Mesh PostProcessPerPathMesh( Mesh mesh, MShape mShape )
		{
			// The blend distance passed on is iterations * blendStep, e.g. 3 * -5 = -15. Bounds
			// and tangents are recalculated after blending, before the mesh is optimized.
			var verts = mesh.vertices;
			var tris = mesh.triangles;
			var normals = mesh.normals;

			// apply the blending
			MeshUtilities.AddBlendingToMesh( mesh, verts, mesh.colors, mShape, iterations * blendStep );
			mesh.RecalculateBounds();
			mesh.RecalculateTangents();
			mesh.Optimize();
			return mesh;
		}
	}
}
