/*
 * Tests line of sight between two objects on the XZ plane by intersecting their connecting segment
 * with obstacle outline edges in a parallel job. CollectEdges must run first. It gathers looped
 * edges from the simplified map paths of tree, shrub and hedge areas flagged for LOS blocks, and
 * of every orchard and urban area. LOSCast then copies those edges into native memory and runs
 * HasLOSJob over them with a shared counter. Finally it copies the per-edge hit points back into
 * hits and logs the hit count.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen.Mapping;
using meldefen.Mapping.Markup.MapPaths;
using Unity.Burst;
using Unity.Collections;
using Unity.Jobs;
using Unity.Mathematics;
using UnityEngine;

namespace meldefen
{
	public class TEST_JobsLOSCaster:MonoBehaviour
	{
		public float simplification=10f;
		public GameObject fromGO;
		public GameObject toGO;
		public Vector3[] hits;
		public Edge[] edges;

		void CollectEdges()
		{
			edges = GetEdges().ToArray();
			UnityEngine.Debug.Log( $"Edge count: {edges.Length}" );
		}

		void LOSCast()
		{
			var jobData = new LOSJobData();

			// hits is sized to match edges so the copy after completion fits exactly. Entries for
			// edges that are not crossed keep the zero vector of the freshly allocated native
			// array.
			hits = new Vector3[edges.Length];

			// The counter starts at zero. The finally block disposes it together with both native
			// arrays, so native memory is released even if setup or the job throws.
			var counter =new NativeCounterCached( allocator: Allocator.TempJob );
			counter.Count = 0;
			try
			{
				jobData.edges = new NativeArray<Edge>( edges, Allocator.TempJob );
				jobData.hits = new NativeArray<Vector3>( edges.Length, Allocator.TempJob );

				var dJob = new HasLOSJob( jobData, counter,
				                          fromGO.transform.position._XZ(),
				                          toGO.transform.position._XZ() );


				// Edges are processed in batches of 4. Complete blocks until every batch is done,
				// which must happen before hits or the counter is read.
				JobHandle myJobHandle = dJob.Schedule( edges.Length, innerloopBatchCount: 4 );

				myJobHandle.Complete();
				NativeArray<Vector3>.Copy( jobData.hits, hits );

				UnityEngine.Debug.Log( $"Hits {counter.Count}" );
			}
			finally
			{
				jobData.Dispose();
				counter.Dispose();
			}
		}

		List<Edge> GetEdges()
		{
			int edgeCount = 0;
			var edges = new List<Edge>();
			var ad = AreaDataAggregator.active;

			ad.UpdateData();

			foreach( var area in ad.treeAreas )
			{
				// Tree, shrub and hedge areas contribute only when generateLOSBlocks is set, while
				// orchard and urban areas below are always included.
				if( !area.parameters.generateLOSBlocks ) continue;

				foreach( var p in area.GetMapPaths<MapPath>() )
				{
					var path = p.GetActualPath();

					// simplification
					path = new MPath( path.points.SimplifyPoints( simplification ).ToList() );


					AddEdges( path, edges, ref edgeCount );
				}
			}

			foreach( var area in ad.shrubAreas )
			{
				if( !area.parameters.generateLOSBlocks ) continue;

				foreach( var p in area.GetMapPaths<MapPath>() )
				{
					var path = p.GetActualPath();

					// simplification
					path = new MPath( path.points.SimplifyPoints( simplification ).ToList() );

					AddEdges( path, edges, ref edgeCount );
				}
			}

			foreach( var area in ad.hedgeAreas )
			{
				if( !area.parameters.generateLOSBlocks ) continue;

				foreach( var p in area.GetMapPaths<MapPath>() )
				{
					var path = p.GetActualPath();

					// simplification
					path = new MPath( path.points.SimplifyPoints( simplification ).ToList() );


					AddEdges( path, edges, ref edgeCount );
				}
			}

			foreach( var area in ad.orchardAreas )
				foreach( var p in area.GetMapPaths<MapPath>() )
				{
					var path = p.GetActualPath();

					// simplification
					path = new MPath( path.points.SimplifyPoints( simplification ).ToList() );


					AddEdges( path, edges, ref edgeCount );
				}

			foreach( var area in ad.urbanAreas )
				foreach( var p in area.GetMapPaths<MapPath>() )
				{
					var path = p.GetActualPath();

					// simplification
					path = new MPath( path.points.SimplifyPoints( simplification ).ToList() );


					AddEdges( path, edges, ref edgeCount );
				}

			return edges;
		}

		void AddEdges( MPath mPath, List<Edge> edgeList, ref int edgeCount )
		{
			// Each path is treated as closed: the modulo wraps index i+1 past the last point back
			// to point 0. Points are flattened with _XZ to match the flattened endpoints used in
			// LOSCast.
			for( var i = 0; i < mPath.IterCount; i++ )
			{
				edgeList.Add( new Edge( mPath.points[i]._XZ(),
				                        mPath.points[( i + 1 ) % mPath.Count]._XZ() ) );
				edgeCount++;
			}
		}
	}
}
