using UnityEngine;

namespace meldefen.Regiments.GameModes
{
	/// <summary>
	/// Parameters asset of the development game mode, handed to a map load.
	/// </summary>
	public class DevGameModeParameters : ScriptableObject
	{
	}
}
