using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Mapping.Markup.MapPaths
{
	/// <summary>
	/// A path marked on the map: control points local to this object, from which the game's path is
	/// made as its fields (or a request's settings) say.
	/// </summary>
	public abstract class MapPath : MonoBehaviour
	{
		public List<Vector3> controlPoints = new List<Vector3>();

		/// <summary>
		/// A curve through the control points instead of straight lines.
		/// </summary>
		public bool smooth;

		/// <summary>
		/// Greatest distance between the points of the actual path; 0 keeps only the control points.
		/// </summary>
		public float resolution;

		/// <summary>
		/// True when the last control point joins back to the first.
		/// </summary>
		public abstract bool isClosed { get; }

		/// <summary>
		/// The control points in world space.
		/// </summary>
		public List<Vector3> GetControlPoints()
		{
			return controlPoints.ConvertAll( p => transform.TransformPoint( p ) );
		}

		public MPath GetActualPath()
		{
			return GetActualPath( new MapPathRequestSettings( resolution, smooth, false, false ) );
		}

		/// <summary>
		/// The path through the control points, each span cut into pieces no longer than the
		/// resolution, following a Catmull-Rom curve when smooth.
		/// </summary>
		public MPath GetActualPath( MapPathRequestSettings settings )
		{
			var cps = GetControlPoints();
			int n = cps.Count;
			var pts = new List<Vector3>();
			int spans = n < 2 ? 0 : isClosed ? n : n - 1;

			for( var i = 0; i < spans; i++ )
			{
				Vector3 a = cps[i], b = cps[( i + 1 ) % n];
				int steps = settings.resolution > 0f
					? Mathf.Max( 1, Mathf.CeilToInt( Vector3.Distance( a, b ) / settings.resolution ) )
					: 1;
				for( var s = 0; s < steps; s++ )
				{
					float t = s / (float) steps;
					pts.Add( settings.smooth
						? CatmullRom( ControlPoint( cps, i - 1 ), a, b, ControlPoint( cps, i + 2 ), t )
						: Vector3.Lerp( a, b, t ) );
				}
			}

			if( n > 0 && ( !isClosed || n == 1 ) ) pts.Add( cps[n - 1] );

			if( settings.alignToHeightmap ) pts = pts.ConvertAll( MapHeightQueries.GetGroundPosition );

			return new MPath( pts, isClosed );
		}

		/// <summary>
		/// The control point at i, wrapping round on a closed path and held at the ends of an open one.
		/// </summary>
		Vector3 ControlPoint( List<Vector3> cps, int i )
		{
			int n = cps.Count;
			return isClosed ? cps[( i % n + n ) % n] : cps[Mathf.Clamp( i, 0, n - 1 )];
		}

		static Vector3 CatmullRom( Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t )
		{
			float t2 = t * t, t3 = t2 * t;
			return 0.5f * ( 2f * p1 + ( p2 - p0 ) * t + ( 2f * p0 - 5f * p1 + 4f * p2 - p3 ) * t2 +
			                ( 3f * p1 - p0 - 3f * p2 + p3 ) * t3 );
		}
	}
}
