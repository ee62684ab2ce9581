using meldefen;
using UnityEngine;

namespace Regiments.Units
{
	/// <summary>
	/// Casts that units make against the map's ground.
	/// </summary>
	public static class UnitRaycasts
	{
		/// <summary>
		/// How far above the given point the ground cast starts; it reaches as far below it.
		/// </summary>
		public const float CAST_HEIGHT = 1000f;

		/// <summary>
		/// Casts straight down onto the heightmap through the point, from CAST_HEIGHT above it.
		/// Misses when the point is off the map or the ground is out of the cast's reach.
		/// </summary>
		public static bool GroundUnitCast( Vector3 position, out RaycastHit hit )
		{
			hit = new RaycastHit();
			if( !MapInfo.IsPointOnMap( position ) ) return false;

			float ground = MapHeightQueries.GetHeightAt( position );
			float distance = position.y + CAST_HEIGHT - ground;
			if( distance < 0f || distance > 2f * CAST_HEIGHT ) return false;

			hit.point = new Vector3( position.x, ground, position.z );
			hit.normal = MapHeightQueries.GetNormalAt( position );
			hit.distance = distance;
			return true;
		}
	}
}
