using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// A kind of map block: the prefab placed for it.
	/// </summary>
	[CreateAssetMenu( menuName = "Mapping/Map Block Parameters" )]
	public class MapBlockParameters : ScriptableObject
	{
		public GameObject blockPrefab;
	}
}
