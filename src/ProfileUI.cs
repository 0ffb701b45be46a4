using UnityEngine;

/// <summary>
/// _isProcessing is true while a Facebook login or profile fetch is under way.
/// </summary>
public class ProfileUI : MonoBehaviour
{
	public static bool _isProcessing;
}
