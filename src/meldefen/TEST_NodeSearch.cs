/*
 * Mirrors a node point array as a graph of records and checks in the editor whether two nodes are
 * joined through nodes on the start node's side. RefreshRecords rebuilds the records on every
 * validation: first one record per node, then one shared edge per link, stored in both endpoint
 * records. OnDrawGizmos finds the records for from and to and labels the result of a depth-first
 * search between them.
 */
using System.Collections.Generic;
using System.Linq;
using meldefen.Mapping.GPPoints;
using meldefen.Regiments;
using UnityEngine;

namespace meldefen
{
	public class TEST_NodeSearch:MonoBehaviour
	{
		public NodePointArray npa;
		public List<NodeRecord> records;
		public NodeMapPoint from;
		public NodeMapPoint to;


		private void OnValidate()
		{
			RefreshRecords();
		}

		void RefreshRecords()
		{
			if( npa == null ) return;
			records = new List<NodeRecord>();

			for( var i = 0; i < npa.nodes.Count; i++ )
			{
				var p = npa.nodes[i];
				var r = new NodeRecord( p );
				records.Add( r );
			}

			for( var i = 0; i < npa.links.Count; i++ )
			{
				var link = npa.links[i];
				// Each link endpoint must be one of npa.nodes; otherwise Find yields null and
				// adding the edge throws.
				var a = records.Find( r => r.point == link.vertexA );
				var b = records.Find( r => r.point == link.vertexB );

				var newLink = new GraphEdge<NodeRecord>( a, b );
				a.links.Add( newLink );
				b.links.Add( newLink );
			}
		}

		public class NodeRecord
		{
			public NodeMapPoint point;
			public List<GraphEdge<NodeRecord>> links;
			public eSides side;

			public NodeRecord( NodeMapPoint point )
			{
				this.point = point;
				var ia = point.GetComponent<InitialAllegianceComponent>();
				// Nodes without an initial allegiance component count as Undecided.
				side = ia == null ? eSides.Undecided : ia .side;
				links = new List<GraphEdge<NodeRecord>>();
			}
		}

		public delegate bool NodeViabilityDelegate( NodeRecord nodeRecord );

		private void OnDrawGizmos()
		{
			if( npa == null || from == null || to == null ) return;
			var fr = records.Find( r => r.point == from );
			var tr = records.Find( r => r.point == to );
			
			// Only nodes on the same side as the start can be passed through. The target itself is
			// never checked, because the search ends as soon as it reaches a neighbour of the
			// target.
			var isconnected = IsNodeConnected( fr, tr,
			                                   nodeRecord => nodeRecord.side == fr.side
			);
			
			
			GizmoText.DrawText($"IsConnected: {isconnected.ToString()}", npa.transform.position, Color.white, 18, 36f  );
		}


		public bool IsNodeConnected( NodeRecord nodeA, NodeRecord nodeB,
		                             NodeViabilityDelegate NodeViableCheck = null )
		{
			var explored = new List<NodeRecord>();

			bool isConnected = false;

			// explore arround nodeA
			// untill we find nodeB --> if we find then Connected
			// if we exhaust possibilities and havent found B -> NotConnected
			ExploreNode( nodeA, nodeB, explored, ref isConnected, NodeViableCheck );
			return isConnected;
		}

		void ExploreNode( NodeRecord record, NodeRecord target, List<NodeRecord> explored,
		                  ref bool isConnected, NodeViabilityDelegate NodeViableCheck = null )
		{
			// The shared flag halts all pending recursion once a path is found. The adjacency test
			// runs before any viability check, e.g. for A-B-C searching from A to C, A is explored
			// first, B passes the check, and B's link to C sets the flag. Adding each record to
			// explored before recursing prevents cycles from looping forever.
			if( isConnected ) return;

			if( record.links.Exists( l => l.Has( target ) ) )
			{
				isConnected = true;
				return;
			}


			explored.Add( record );

			for( var i = 0; i < record.links.Count; i++ )
			{
				var otherRecord = record.links[i].Other( record );
				if( explored.Contains( otherRecord ) ) continue;
				if( NodeViableCheck != null && !NodeViableCheck( otherRecord ) ) continue;

				// The viability check is passed on, so every node on the way must pass it.
				ExploreNode( otherRecord, target, explored, ref isConnected, NodeViableCheck );
				if( isConnected ) break;
			}
		}
	}
}
