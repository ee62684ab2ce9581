using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// An area filled with map blocks, placed under it.
	/// </summary>
	public class MapBlockArea : MonoBehaviour
	{
		/// <summary>
		/// The blocks under this area that have a kind set.
		/// </summary>
		public List<MapBlock> GetBlocks()
		{
			return GetComponentsInChildren<MapBlock>().Where( b => b.blockParams != null ).ToList();
		}
	}
}
