/*
 * Builds a path from the scene points, optionally looped, and draws it with evenly spaced points
 * every step units. It also labels the path's length and whether it counts as closed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace meldefen
{
	public class TEST_MPathLength:MonoBehaviour
	{
		public List<GameObject> points;
		public bool loop;
		public float step=3f;

		private void OnDrawGizmos()
		{
			// Null, empty or fewer than three points draw nothing.
			if( points.IsNullOrEmpty() || points.Count < 3 ) return;

			var path = new MPath( points.Select( p => p.transform.position ).ToList(), loop );

			var regPoints = path.GetRegularPoints( step );

			Visualizer.basics().Path( path, Color.green );
			// Point markers are a third of the spacing in size.
			Visualizer.basics().Points( regPoints, Color.cyan,step/3f );

			var l = path.length;

			GizmoText.DrawText( "L: " + l.ToString( "0.0" ), points[0].transform.position, Color.red, 16, 36f);
			GizmoText.DrawText( "closed: " + path.isClosed.ToString(), points[0].transform.position,  Color.red, 16, 52);
		}
	}
}
