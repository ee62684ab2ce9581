using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;
using NetTopologySuite.Triangulate.Polygon;
using UnityEngine;

namespace meldefen.Meshing
{
	/// <summary>
	/// Constrained triangulation (NetTopologySuite) of closed paths in the XZ plane: the area inside the
	/// outline paths and outside the hole paths is triangulated, and every added path is kept as a chain of
	/// triangle edges, so extra paths inside the area (blend layers) split it without changing it.
	/// </summary>
	public class TriangleNETGeometry
	{
		private static readonly GeometryFactory factory = new GeometryFactory( new PrecisionModel( 1000 ) );

		private readonly List<MPath> outlines = new List<MPath>();
		private readonly List<MPath> holes = new List<MPath>();
		private TriMeshData meshData;

		public void AddMPath( MPath path, bool isHole = false )
		{
			if( path == null || path.points.Count < 3 ) return;
			( isHole ? holes : outlines ).Add( path );
		}

		public void AddMPaths( List<MPath> paths )
		{
			paths.ForEach( p => AddMPath( p ) );
		}

		public void Generate()
		{
			meshData = new TriMeshData();
			if( outlines.Count == 0 ) return;

			var area = Union( outlines );
			if( holes.Count > 0 ) area = area.Difference( Union( holes ) );

			// Noding every ring against the others and polygonizing gives the faces the paths cut the plane
			// into; the faces inside the area are triangulated one by one and share their border vertices.
			var rings = outlines.Concat( holes ).Select( p => factory.CreateLineString( Coords( p ) ) ).ToArray();
			var noded = factory.CreateMultiLineString( rings ).Union();
			var polygonizer = new Polygonizer();
			polygonizer.Add( noded );

			var heights = new Dictionary<Vector2Int, float>();
			foreach( var p in outlines.Concat( holes ).SelectMany( p => p.points ) )
				heights[Key( p.x, p.z )] = p.y;
			var meanY = outlines.SelectMany( p => p.points ).Average( p => p.y );

			foreach( var face in polygonizer.GetPolygons() )
			{
				if( !area.Contains( face.InteriorPoint ) ) continue;
				var tris = ConstrainedDelaunayTriangulator.Triangulate( face );
				for( var i = 0; i < tris.NumGeometries; i++ )
				{
					var c = tris.GetGeometryN( i ).Coordinates;
					meshData.AddTriangle( ToVector( c[0], heights, meanY ), ToVector( c[1], heights, meanY ),
					                      ToVector( c[2], heights, meanY ) );
				}
			}
		}

		public TriMeshData GetMeshData()
		{
			return meshData;
		}

		private static Geometry Union( List<MPath> paths )
		{
			var polys = paths.Select( p => factory.CreatePolygon( Coords( p ) ) ).Select( g => g.Buffer( 0 ) );
			return factory.BuildGeometry( polys.ToList() ).Union();
		}

		private static Coordinate[] Coords( MPath path )
		{
			var ret = path.points.Select( p => new Coordinate( p.x, p.z ) ).ToList();
			if( !ret[0].Equals2D( ret[ret.Count - 1] ) ) ret.Add( ret[0].Copy() );
			ret.ForEach( factory.PrecisionModel.MakePrecise );
			return ret.ToArray();
		}

		private static Vector2Int Key( double x, double z )
		{
			return new Vector2Int( Mathf.RoundToInt( (float) x * 100 ), Mathf.RoundToInt( (float) z * 100 ) );
		}

		private static Vector3 ToVector( Coordinate c, Dictionary<Vector2Int, float> heights, float meanY )
		{
			return new Vector3( (float) c.X, heights.TryGetValue( Key( c.X, c.Y ), out var y ) ? y : meanY, (float) c.Y );
		}
	}
}
