using UnityEngine;

/// <summary>
/// Plays the scene's sound effects. Each scene has one; Instance is the current scene's.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void PlayAudioSfx(AudioClip clip)
	{
		AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position);
	}
}
