using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using UnityEngine;

namespace meldefen.Math3d
{
	/// <summary>
	/// Polygon booleans and offsets on MShapes and MPaths through Clipper2. Shapes lie in the XZ plane;
	/// the heights Clipper drops are given back as the mean height of the input points.
	/// </summary>
	public static class ClipperLibHelpers
	{
		/// <summary>Decimal places Clipper keeps (centimetres).</summary>
		public const int PRECISION = 2;

		/// <summary>Merges the shapes into non-overlapping shapes, holes included.</summary>
		public static List<MShape> UnifyShapes( List<MShape> shapes )
		{
			var c = new ClipperD( PRECISION );
			c.AddSubject( ToPaths( shapes ) );
			return Solve( c, ClipType.Union, MeanHeight( shapes ) );
		}

		/// <summary>The parts of the subjects that fall inside the clip shapes.</summary>
		public static List<MShape> Intersect( List<MShape> subjects, List<MShape> clips )
		{
			var c = new ClipperD( PRECISION );
			c.AddSubject( ToPaths( subjects ) );
			c.AddClip( ToPaths( clips ) );
			return Solve( c, ClipType.Intersection, MeanHeight( subjects ) );
		}

		/// <summary>
		/// Offsets the closed path taken as an area: a positive delta shrinks it, a negative one grows it.
		/// The list is empty when the area vanishes; it holds several shapes when it splits.
		/// </summary>
		public static List<MShape> Offset( MPath path, float delta )
		{
			var area = new PathsD { ToPath( path, true ) };
			var res = Clipper.InflatePaths( area, -delta, JoinType.Miter, EndType.Polygon, 2, PRECISION );
			var c = new ClipperD( PRECISION );
			c.AddSubject( res );
			return Solve( c, ClipType.Union, MeanHeight( path.points ) );
		}

		/// <summary>The shape as Clipper paths: boundary counter-clockwise, holes clockwise.</summary>
		internal static PathsD ToPaths( MShape shape )
		{
			var ret = new PathsD { ToPath( shape.boundaryPath, true ) };
			if( shape.holes != null )
				ret.AddRange( shape.holes.Select( h => ToPath( h, false ) ) );
			return ret;
		}

		internal static PathsD ToPaths( List<MShape> shapes )
		{
			var ret = new PathsD();
			shapes.ForEach( s => ret.AddRange( ToPaths( s ) ) );
			return ret;
		}

		internal static PathD ToPath( MPath path, bool positive )
		{
			var ret = new PathD( path.points.Select( p => new PointD( p.x, p.z ) ) );
			if( Clipper.IsPositive( ret ) != positive ) ret.Reverse();
			return ret;
		}

		internal static MPath ToMPath( PathD path, float y )
		{
			return new MPath( path.Select( p => new Vector3( (float) p.x, y, (float) p.y ) ).ToList(), true );
		}

		internal static float MeanHeight( List<MShape> shapes )
		{
			return MeanHeight( shapes.SelectMany( s => s.boundaryPath.points ).ToList() );
		}

		internal static float MeanHeight( List<Vector3> points )
		{
			return points.Count == 0 ? 0 : points.Average( p => p.y );
		}

		private static List<MShape> Solve( ClipperD c, ClipType type, float y )
		{
			var tree = new PolyTreeD();
			c.Execute( type, FillRule.NonZero, tree );
			var ret = new List<MShape>();
			CollectShapes( tree, y, ret );
			return ret;
		}

		/// <summary>Each outer polygon becomes a shape with its holes; islands in holes become shapes of their own.</summary>
		private static void CollectShapes( PolyPathD node, float y, List<MShape> into )
		{
			for( var i = 0; i < node.Count; i++ )
			{
				var outer = node[i];
				var holes = new List<MPath>();
				for( var j = 0; j < outer.Count; j++ )
				{
					holes.Add( ToMPath( outer[j].Polygon, y ) );
					CollectShapes( outer[j], y, into );
				}
				into.Add( new MShape( ToMPath( outer.Polygon, y ), holes ) );
			}
		}
	}
}
