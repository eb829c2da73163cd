using UnityEngine;

/// <summary>
/// A sound the caller controls itself (a voice-over): SoundManager plays it and hands back the
/// AudioSource, which the caller destroys to stop it.
/// </summary>
public class SpecialSounds
{
	public SoundNames soundName;
	public AudioSource audioSource;

	public SpecialSounds (SoundNames _soundName, AudioSource _audioSource)
	{
		soundName = _soundName;
		audioSource = _audioSource;
	}
}
