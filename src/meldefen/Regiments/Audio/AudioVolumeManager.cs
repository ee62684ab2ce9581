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

		public static AudioVolumeManager active
		{
			get
			{
				if (_active == null) _active = FindObjectOfType<AudioVolumeManager>();
				if (_active == null) _active = new GameObject("AudioVolumeManager").AddComponent<AudioVolumeManager>();
				return _active;
			}
		}

		/// <summary>
		/// The effects channel of the game's mixer.
		/// </summary>
		public AudioMixerGroup ChEffects;
	}
}
