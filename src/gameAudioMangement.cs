using UnityEngine;

/// <summary>
/// The player's sound settings, shared by every scene: sound effects and the caller's voice.
/// </summary>
public class gameAudioMangement : MonoBehaviour
{
	public static bool playSoundEffects = true;
	public static bool playVoice = true;
}
