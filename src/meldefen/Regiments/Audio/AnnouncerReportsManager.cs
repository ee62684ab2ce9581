using System.Collections.Generic;
using UnityEngine;

namespace meldefen.Regiments.Audio
{
	/// <summary>
	/// Plays the announcer's voice reports one after the other, in the order they came.
	/// A report's clip is the one of voiceClips named NATIONALITY_TYPE, e.g. US_ENG_FIRE_0.
	/// </summary>
	public class AnnouncerReportsManager : MonoBehaviour
	{
		static AnnouncerReportsManager _active;

		public static AnnouncerReportsManager active => SystemLocator.Get(ref _active);

		public List<AudioClip> voiceClips = new List<AudioClip>();

		public AudioSource source;

		readonly Queue<AudioClip> queue = new Queue<AudioClip>();

		public void AddVoiceReport(eVoiceReportTypes type, eVoiceReportNationality nationality)
		{
			var clipName = nationality + "_" + type;
			var clip = voiceClips.Find(c => c != null && c.name == clipName);
			if (clip == null)
			{
				Debug.LogWarning("No announcer clip " + clipName);
				return;
			}
			queue.Enqueue(clip);
			PlayNext();
		}

		void Update()
		{
			PlayNext();
		}

		void PlayNext()
		{
			if (source == null) source = gameObject.AddComponent<AudioSource>();
			if (source.isPlaying || queue.Count == 0) return;

			source.clip = queue.Dequeue();
			source.Play();
		}
	}
}
