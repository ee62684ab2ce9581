using UnityEngine;

namespace meldefen.Regiments.Audio
{
	/// <summary>
	/// A sound asset: the clip and how it is played.
	/// </summary>
	public class SoundParameters : ScriptableObject
	{
		public AudioClip clip;
		[Range(0, 1)] public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		/// <summary>
		/// An audio source on a new child of parent, set up from these parameters.
		/// </summary>
		public AudioSource MakeAudioSource(Transform parent, bool spatial)
		{
			var go = new GameObject(name + " (Audio)");
			go.transform.SetParent(parent, false);

			var source = go.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.clip = clip;
			source.volume = volume;
			source.pitch = pitch;
			source.loop = loop;
			source.spatialBlend = spatial ? 1f : 0f;
			return source;
		}
	}
}
