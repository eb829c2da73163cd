using UnityEngine;

/// <summary>
/// Plays sounds through AudioSource components on the sound holder (the GUI camera). One source
/// plays the effects, one the current loop; a new loop replaces the old one.
/// </summary>
public class SoundManager : MonoBehaviour, ISound
{
	private GameObject soundHolder;
	private AllSounds allSounds;
	private float fxVolume;
	private float musicVolume;
	private AudioSource fxSource;
	private AudioSource loopSource;
	private bool loopIsMusic;

	public void InitializeSoundManager (GameObject _soundHolder, float _fxVolume, float _musicVolume, AllSounds _allSounds)
	{
		soundHolder = _soundHolder;
		fxVolume = _fxVolume;
		musicVolume = _musicVolume;
		allSounds = _allSounds;
	}

	public void AddFxSound (SoundNames soundName, bool loop = false)
	{
		if (loop) {
			AddLoopSound (soundName, false, true);
			return;
		}
		if (fxSource == null)
			fxSource = NewSource ();
		fxSource.clip = GetClip (soundName);
		fxSource.volume = fxVolume;
		fxSource.Play ();
	}

	public void AddLoopSound (SoundNames soundName, bool isMusic, bool loop)
	{
		if (loopSource != null)
			Destroy (loopSource);
		loopIsMusic = isMusic;
		loopSource = NewSource ();
		loopSource.clip = GetClip (soundName);
		loopSource.loop = loop;
		loopSource.volume = isMusic ? musicVolume : fxVolume;
		loopSource.Play ();
	}

	public void AddSpecialSound (SpecialSounds specialSound, bool loop)
	{
		specialSound.audioSource = NewSource ();
		specialSound.audioSource.clip = GetClip (specialSound.soundName);
		specialSound.audioSource.loop = loop;
		specialSound.audioSource.volume = fxVolume;
		specialSound.audioSource.Play ();
	}

	public float GetFxVolume ()
	{
		return fxVolume;
	}

	public void SetFxVolume (float volume)
	{
		fxVolume = volume;
		if (fxSource != null)
			fxSource.volume = volume;
		if (loopSource != null && !loopIsMusic)
			loopSource.volume = volume;
	}

	public float GetMusicVolume ()
	{
		return musicVolume;
	}

	public void SetMusicVolume (float volume)
	{
		musicVolume = volume;
		if (loopSource != null && loopIsMusic)
			loopSource.volume = volume;
	}

	private AudioClip GetClip (SoundNames soundName)
	{
		return allSounds.GetClip (soundName);
	}

	// The holder goes with its scene; the next scene's GUI camera (or this object) takes over.
	private AudioSource NewSource ()
	{
		if (soundHolder == null)
			soundHolder = CameraManagerGlobal.guiCamera != null ? CameraManagerGlobal.guiCamera.gameObject : gameObject;
		return soundHolder.AddComponent<AudioSource> ();
	}
}
