using UnityEngine;

namespace meldefen.Mapping.GPPoints
{
	/// <summary>
	/// A gameplay point on the map: a node of a NodePointArray. An InitialAllegianceComponent on
	/// it gives the side that holds it at the start.
	/// </summary>
	public class NodeMapPoint : MonoBehaviour
	{
	}
}
