// Part of the stand-in for the Unity engine: audio sources and mixer groups (nothing is played; Play and Stop print one line).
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
		public float volume = 1f, pitch = 1f, spatialBlend;
		public bool loop, playOnAwake = true;
		bool playing;
		float startTime;

		public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length / Mathf.Max(1e-6f, Mathf.Abs(pitch)));

		public void Play()
		{
			Screenout.Line($"AudioSource.Play {Screenout.NameOf(gameObject)} clip={Screenout.NameOf(clip)} mixer={Screenout.NameOf(outputAudioMixerGroup)}");
			playing = clip != null; startTime = Time.time;
		}

		public void Stop()
		{
			Screenout.Line($"AudioSource.Stop {Screenout.NameOf(gameObject)} clip={Screenout.NameOf(clip)}");
			playing = false;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}
