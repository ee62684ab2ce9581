using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Math3d
{
	/// <summary>
	/// Keeps or drops points by whether they fall inside a closed polygon, seen from above.
	/// </summary>
	public static class Filter
	{
		public enum eFiltrationType
		{
			Include,
			Exclude
		}

		/// <summary>
		/// Include keeps the points inside the polygon, Exclude the points outside it.
		/// </summary>
		public static List<Vector3> FilterPoints( List<Vector3> points, List<Vector3> polygon, eFiltrationType type )
		{
			var keepInside = type == eFiltrationType.Include;
			return points.FindAll( p => MShape.IsInsideXZ( polygon, p ) == keepInside );
		}
	}
}
