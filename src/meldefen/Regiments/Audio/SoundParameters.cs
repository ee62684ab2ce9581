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
		public float minDistance = 1f;
		public float maxDistance = 500f;

		/// <summary>
		/// Makes an audio source set up from these parameters on a new child of parent;
		/// spatial sounds are heard from the child's position, others everywhere alike.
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
			source.minDistance = minDistance;
			source.maxDistance = maxDistance;
			return source;
		}
	}
}
