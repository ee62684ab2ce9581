using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// Height lookups on the active map's heightmap.
	/// </summary>
	public static class MapHeightQueries
	{
		/// <summary>
		/// The ground height under the point, interpolated between the four nearest heightmap samples.
		/// Points off the map take the height at the nearest edge.
		/// </summary>
		public static float GetHeightAt( Vector3 point )
		{
			var map = MapInfo.active;
			if( !map.hasHeightmap ) return 0f;

			int res = map.heightmapResolution;
			var b = map.playBounds;
			float u = Mathf.Clamp01( ( point.x - b.min.x ) / b.size.x ) * ( res - 1 );
			float v = Mathf.Clamp01( ( point.z - b.min.z ) / b.size.z ) * ( res - 1 );
			int x0 = Mathf.Min( (int) u, res - 2 );
			int z0 = Mathf.Min( (int) v, res - 2 );
			float tx = u - x0, tz = v - z0;

			var h = map.heights;
			float near = Mathf.Lerp( h[z0 * res + x0], h[z0 * res + x0 + 1], tx );
			float far = Mathf.Lerp( h[( z0 + 1 ) * res + x0], h[( z0 + 1 ) * res + x0 + 1], tx );
			return Mathf.Lerp( near, far, tz );
		}

		/// <summary>
		/// The point put down on the ground (Vector3Extensions.GetAlignedPosition calls this).
		/// </summary>
		public static Vector3 GetGroundPosition( Vector3 point )
		{
			return new Vector3( point.x, GetHeightAt( point ), point.z );
		}

		/// <summary>
		/// The ground's normal under the point, from the height differences across one heightmap cell.
		/// </summary>
		public static Vector3 GetNormalAt( Vector3 point )
		{
			var map = MapInfo.active;
			if( !map.hasHeightmap ) return Vector3.up;

			float dx = map.playBounds.size.x / ( map.heightmapResolution - 1 );
			float dz = map.playBounds.size.z / ( map.heightmapResolution - 1 );
			float sx = GetHeightAt( point + Vector3.right * dx ) - GetHeightAt( point - Vector3.right * dx );
			float sz = GetHeightAt( point + Vector3.forward * dz ) - GetHeightAt( point - Vector3.forward * dz );
			return new Vector3( -sx / ( 2f * dx ), 1f, -sz / ( 2f * dz ) ).normalized;
		}
	}
}
