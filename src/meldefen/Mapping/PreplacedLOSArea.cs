using UnityEngine;

namespace meldefen.Mapping
{
	/// <summary>
	/// A line-of-sight blocker placed by hand in a block prefab: a rectangle, its four sides blocking.
	/// </summary>
	public class PreplacedLOSArea : MonoBehaviour
	{
	}
}
