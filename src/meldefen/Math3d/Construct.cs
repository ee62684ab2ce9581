using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Math3d
{
	/// <summary>
	/// Builds the point lists of simple shapes on the XZ plane, counter-clockwise seen from above.
	/// </summary>
	public static class Construct
	{
		/// <summary> numSegments points evenly spread on the circle, the first at +X. </summary>
		public static List<Vector3> MakeCircleXZ( Vector3 center, float radius, int numSegments = 64 )
		{
			var output = new List<Vector3>( Mathf.Max( 0, numSegments ) );
			for( var i = 0; i < numSegments; i++ )
			{
				var a = i * 2f * Mathf.PI / numSegments;
				output.Add( center + new Vector3( Mathf.Cos( a ) * radius, 0f, Mathf.Sin( a ) * radius ) );
			}
			return output;
		}

		/// <summary>
		/// The four corners of a sizeX by sizeZ rectangle centred on center, turned by angle degrees
		/// around the Y axis.
		/// </summary>
		public static List<Vector3> MakeRectangle( Vector3 center, float sizeX, float sizeZ, float angle = 0f )
		{
			float hx = sizeX * 0.5f, hz = sizeZ * 0.5f;
			var rot = Quaternion.Euler( 0f, angle, 0f );
			return new List<Vector3>
			{
				center + rot * new Vector3( -hx, 0f, -hz ),
				center + rot * new Vector3( hx, 0f, -hz ),
				center + rot * new Vector3( hx, 0f, hz ),
				center + rot * new Vector3( -hx, 0f, hz ),
			};
		}
	}
}
