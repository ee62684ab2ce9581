using System.Collections.Generic;
using System.Linq;
using meldefen.Mapping.Markup.MapPaths;
using UnityEngine;

namespace meldefen.Mapping.Markup
{
	/// <summary>
	/// Holds the map paths placed on it and under it, and makes shapes of its closed ones.
	/// </summary>
	public class MapPathHolder : MonoBehaviour
	{
		public List<T> GetMapPaths<T>() where T : MapPath
		{
			return GetComponentsInChildren<T>().ToList();
		}

		/// <summary>
		/// One shape for each of the given closed paths (null: all of this holder's), the paths made
		/// as the settings say. With includeHoles, a path lying inside another is that one's hole
		/// instead of a shape of its own.
		/// </summary>
		public List<MShape> GetMShapes( List<MapClosedPath> closedPaths, MapPathRequestSettings settings )
		{
			var paths = ( closedPaths ?? GetMapPaths<MapClosedPath>() )
				.Select( p => p.GetActualPath( settings ) )
				.Where( p => p.Count > 2 )
				.ToList();

			var shapes = new List<MShape>();
			foreach( var outline in paths )
			{
				if( settings.includeHoles && paths.Any( o => o != outline && IsInside( outline.First, o ) ) )
					continue;

				var holes = settings.includeHoles
					? paths.Where( h => h != outline && IsInside( h.First, outline ) ).ToList()
					: new List<MPath>();
				shapes.Add( new MShape( outline, holes ) );
			}

			return shapes;
		}

		/// <summary>
		/// Even-odd test of the point against the closed path, in XZ.
		/// </summary>
		static bool IsInside( Vector3 point, MPath path )
		{
			var pts = path.points;
			bool inside = false;
			for( int i = 0, j = pts.Count - 1; i < pts.Count; j = i++ )
			{
				if( ( pts[i].z > point.z ) != ( pts[j].z > point.z ) &&
				    point.x < ( pts[j].x - pts[i].x ) * ( point.z - pts[i].z ) / ( pts[j].z - pts[i].z ) + pts[i].x )
					inside = !inside;
			}

			return inside;
		}
	}
}
