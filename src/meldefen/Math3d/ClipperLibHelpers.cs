using System.Collections.Generic;
using System.Linq;
using Clipper2Lib;
using UnityEngine;

namespace meldefen.Math3d
{
	/// <summary>
	/// Polygon booleans and offsets on MShapes and MPaths (XZ plane) through Clipper2. The heights Clipper
	/// drops come back as the mean height of the input points.
	/// </summary>
	public static class ClipperLibHelpers
	{
		/// <summary>Decimal places Clipper keeps.</summary>
		public const int PRECISION = 2;

		/// <summary>Merges the shapes into non-overlapping shapes, holes included.</summary>
		public static List<MShape> UnifyShapes( List<MShape> shapes )
		{
			return Solve( ClipType.Union, ToPaths( shapes ), null, MeanHeight( shapes ) );
		}

		/// <summary>The parts of the subjects that fall inside the clip shapes.</summary>
		public static List<MShape> Intersect( List<MShape> subjects, List<MShape> clips )
		{
			return Solve( ClipType.Intersection, ToPaths( subjects ), ToPaths( clips ), MeanHeight( subjects ) );
		}

		/// <summary>
		/// Offsets the closed path taken as an area: a positive delta shrinks it, a negative one grows it.
		/// Empty when the area vanishes; several shapes when it splits.
		/// </summary>
		public static List<MShape> Offset( MPath path, float delta )
		{
			var res = Clipper.InflatePaths( new PathsD { ToPath( path, true ) }, -delta, JoinType.Miter, EndType.Polygon, 2, PRECISION );
			return Solve( ClipType.Union, res, null, MeanHeight( path.points ) );
		}

		/// <summary>The shapes as Clipper paths: boundaries counter-clockwise, holes clockwise.</summary>
		internal static PathsD ToPaths( List<MShape> shapes )
		{
			var ret = new PathsD();
			foreach( var s in shapes )
			{
				ret.Add( ToPath( s.boundaryPath, true ) );
				ret.AddRange( s.holes.Select( h => ToPath( h, false ) ) );
			}
			return ret;
		}

		static PathD ToPath( MPath path, bool positive )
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
			return Queries.GetCenterOfMass( points ).y;
		}

		static List<MShape> Solve( ClipType type, PathsD subjects, PathsD clips, float y )
		{
			var c = new ClipperD( PRECISION );
			c.AddSubject( subjects );
			if( clips != null ) c.AddClip( clips );
			var tree = new PolyTreeD();
			c.Execute( type, FillRule.NonZero, tree );
			var ret = new List<MShape>();
			CollectShapes( tree, y, ret );
			return ret;
		}

		/// <summary>Each outer polygon becomes a shape with its holes; islands in holes become shapes too.</summary>
		static void CollectShapes( PolyPathD node, float y, List<MShape> into )
		{
			for( var i = 0; i < node.Count; i++ )
			{
				var holes = new List<MPath>();
				for( var j = 0; j < node[i].Count; j++ )
				{
					holes.Add( ToMPath( node[i][j].Polygon, y ) );
					CollectShapes( node[i][j], y, into );
				}
				into.Add( new MShape( ToMPath( node[i].Polygon, y ), holes ) );
			}
		}
	}
}
