using UnityEngine;
using UnityEngine.Audio;

namespace meldefen.Regiments.Audio
{
	/// <summary>
	/// Holds the mixer groups the game's sounds are routed to.
	/// </summary>
	public class AudioVolumeManager : MonoBehaviour
	{
		static AudioVolumeManager _active;

		public static AudioVolumeManager active => SystemLocator.Get(ref _active);

		/// <summary>
		/// The effects channel of the game's mixer.
		/// </summary>
		public AudioMixerGroup ChEffects;
	}
}
