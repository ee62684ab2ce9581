/*
 * On Start, builds an AudioSource on this transform from the assigned SoundParameters, routes it
 * to the active effects mixer group and plays it.
 */
using UnityEngine;

using meldefen.Regiments.Audio;
using meldefen.Regiments.SceneManagement;

public class TEST_AudioSource : MonoBehaviour
{
	public SoundParameters soundParams;

	public AudioSource aSource;

	void Start()
	{
		aSource = soundParams.MakeAudioSource(transform, true);
		{
			// AudioVolumeManager.active must already be assigned when Start runs, or this line
			// throws.
			aSource.outputAudioMixerGroup = AudioVolumeManager.active.ChEffects;
			aSource.Play();
		}
	}

	void Stop()
	{
		aSource.Stop();
	}

	void Play()
	{
		aSource.Play();
	}
}
