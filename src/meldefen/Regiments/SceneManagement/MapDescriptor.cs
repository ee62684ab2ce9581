using UnityEngine;

namespace meldefen.Regiments.SceneManagement
{
	/// <summary>
	/// Asset describing a map that MapLoadingController can load.
	/// </summary>
	public class MapDescriptor : ScriptableObject
	{
	}
}
