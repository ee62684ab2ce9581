// Part of the stand-in for the Unity engine: audio sources and mixers (nothing is played; Play and Stop print one line).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	/// <summary>Holds its settings; "playing" lasts the clip's length (scaled by pitch) unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioMixerGroup outputAudioMixerGroup;
		public float volume = 1f, pitch = 1f, spatialBlend, minDistance = 1f, maxDistance = 500f;
		public bool loop, playOnAwake = true;
		bool playing;
		float startTime;

		public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length / Mathf.Max(1e-6f, Mathf.Abs(pitch)));

		public void Play()
		{
			Screenout.Line($"AudioSource.Play {Screenout.N(gameObject)} clip={Screenout.N(clip)} mixer={Screenout.N(outputAudioMixerGroup)}");
			playing = clip != null; startTime = Time.time;
		}

		public void Stop()
		{
			Screenout.Line($"AudioSource.Stop {Screenout.N(gameObject)} clip={Screenout.N(clip)}");
			playing = false;
		}

		public void Pause() => playing = false;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
			=> Screenout.Line($"AudioSource.PlayOneShot {Screenout.N(gameObject)} clip={Screenout.N(clip)} volume={volume * volumeScale}");
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer;
	}

	/// <summary>Holds its groups and exposed parameters.</summary>
	public class AudioMixer : Object
	{
		public List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public AudioMixerGroup[] FindMatchingGroups(string subPath) => groups.FindAll(g => g.name.Contains(subPath)).ToArray();
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
		public bool ClearFloat(string name) => parameters.Remove(name);
	}
}
