using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Settings of a hedge area.
	/// </summary>
	[CreateAssetMenu( menuName = "Mapping/Hedge Area Parameters" )]
	public class HedgeAreaParameters : ScriptableObject
	{
		/// <summary>
		/// The hedge lines block line of sight.
		/// </summary>
		public bool generateLOSBlocks = true;
	}
}
