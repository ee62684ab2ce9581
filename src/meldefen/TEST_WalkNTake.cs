/*
 * Draws an open map path faintly. It then finds two positions by walking exclusion units along the
 * path, and draws the section WalkAndTake cuts between them in green, numbering its points.
 */
using System.Linq;
using UnityEngine;

namespace meldefen
{
	public class TEST_WalkNTake:MonoBehaviour
	{
		public Mapping.Markup.MapPaths.MapOpenPath path;
		public float exclusion=10f;

		private void OnDrawGizmos()
		{
			if( path == null )return;
			var actualPath = path.GetActualPath();
			Visualizer.basics().Path( actualPath, Color.white/5f );
			
			var pw = new MPathWalker( actualPath );
			
			var from=pw.Walk( exclusion, false );
			var to=pw.Walk( exclusion );
			
			var cut = pw.WalkAndTake( from, to, false );
			Visualizer.basics().Path( cut, Color.green/2f );
			Visualizer.basics().Points( cut.points, Color.green, 1f );
			for( var i = 0; i < cut.Count; i++ )
			{
				GizmoText.DrawText( i.ToString(), cut.points[i], Color.green, 14, 20f );
			}
		}
	}
}
