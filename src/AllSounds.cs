using UnityEngine;

/// <summary>
/// Holds the game's audio clips; each clip is named after its SoundNames value.
/// </summary>
public class AllSounds : MonoBehaviour
{
	public AudioClip[] clips;

	public AudioClip GetClip (SoundNames soundName)
	{
		for (int i = 0; i < clips.Length; i++) {
			if (clips [i].name == soundName.ToString ())
				return clips [i];
		}
		return null;
	}
}
