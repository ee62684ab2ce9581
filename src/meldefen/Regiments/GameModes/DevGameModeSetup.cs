using UnityEngine;

namespace meldefen.Regiments.GameModes
{
	/// <summary>
	/// The scene's set-up of the development game mode, handed to a map load.
	/// </summary>
	public class DevGameModeSetup : MonoBehaviour
	{
	}
}
