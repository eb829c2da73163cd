/*
 * Plays sounds by SoundNames after InitializeSoundManager hands it a holder, starting volumes and
 * the AllSounds clips; fx and music volumes are separate.
 */
using UnityEngine;

public interface ISound
{
	void InitializeSoundManager (GameObject soundHolder, float fxVolume, float musicVolume, AllSounds allSounds);

	void AddFxSound (SoundNames soundName, bool loop = false);

	void AddLoopSound (SoundNames soundName, bool isMusic, bool loop);

	void AddSpecialSound (SpecialSounds specialSound, bool loop);

	float GetFxVolume ();

	void SetFxVolume (float volume);

	float GetMusicVolume ();

	void SetMusicVolume (float volume);
}
