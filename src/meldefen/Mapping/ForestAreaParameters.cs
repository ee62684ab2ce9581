using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Settings of a forest or shrub area.
	/// </summary>
	[CreateAssetMenu( menuName = "Mapping/Forest Area Parameters" )]
	public class ForestAreaParameters : ScriptableObject
	{
		/// <summary>
		/// The area's outline blocks line of sight.
		/// </summary>
		public bool generateLOSBlocks = true;
	}
}
