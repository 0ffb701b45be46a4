using UnityEngine;

/// <summary>
/// Shows and hides the popup it sits on.
/// </summary>
public class popUpManagement : MonoBehaviour
{
	public void showThePanel()
	{
		gameObject.SetActive(true);
	}

	public void hideThePanel()
	{
		gameObject.SetActive(false);
	}
}
