using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// One block placed in a map block area.
	/// </summary>
	public class MapBlock : MonoBehaviour
	{
		public MapBlockParameters blockParams;
	}
}
