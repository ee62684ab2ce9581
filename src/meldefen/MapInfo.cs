using UnityEngine;

namespace meldefen
{
	/// <summary>
	/// The open map: its play area and the heightmap spread over it. A map scene holds one; a scene
	/// that holds none gets an empty flat map of the default size on first use.
	/// </summary>
	public class MapInfo : MonoBehaviour
	{
		private static MapInfo _active;

		public static MapInfo active => SystemLocator.Get(ref _active);

		/// <summary>
		/// The playable part of the map in XZ, centred on the origin.
		/// </summary>
		public Bounds playBounds = new Bounds( Vector3.zero, new Vector3( 1000f, 0f, 1000f ) );

		/// <summary>
		/// Heights in world units, heightmapResolution samples a row, rows going along +z from the
		/// play area's min corner to its max corner. Empty: flat ground at height 0.
		/// </summary>
		public float[] heights;

		public int heightmapResolution;

		public bool hasHeightmap => heights != null && heightmapResolution > 1 &&
		                            heights.Length >= heightmapResolution * heightmapResolution &&
		                            playBounds.size.x > 0f && playBounds.size.z > 0f;

		/// <summary>
		/// True when the point lies over the play area (its height is ignored).
		/// </summary>
		public static bool IsPointOnMap( Vector3 point )
		{
			var b = active.playBounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.z >= b.min.z && point.z <= b.max.z;
		}
	}
}
