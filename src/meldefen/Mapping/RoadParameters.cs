using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// Settings of a road laid along a map path.
	/// </summary>
	[CreateAssetMenu( menuName = "Mapping/Road Parameters" )]
	public class RoadParameters : ScriptableObject
	{
	}
}
