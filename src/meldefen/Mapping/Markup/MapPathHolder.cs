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
				if( settings.includeHoles && paths.Any( o => o != outline && MShape.IsInsideXZ( o.points, outline.First ) ) )
					continue;

				var holes = settings.includeHoles
					? paths.Where( h => h != outline && MShape.IsInsideXZ( outline.points, h.First ) ).ToList()
					: new List<MPath>();
				shapes.Add( new MShape( outline, holes ) );
			}

			return shapes;
		}
	}
}
