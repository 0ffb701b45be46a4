using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The logIn scene's two login buttons. Each is made non-interactable while its login runs;
/// socialMediaManager enables them again when a login fails or is cancelled.
/// </summary>
public class LoginSceneController : MonoBehaviour
{
	public static LoginSceneController LoginSceneControllerObj;

	public Button fbLoginBtn;
	public Button guestLoginBtn;

	void Awake()
	{
		LoginSceneControllerObj = this;
	}

	public void OnClickFbLoginBtn()
	{
		fbLoginBtn.interactable = false;
		socialMediaManager.univesalSMMObj.doFbLogin();
	}

	public void OnClickGuestLoginBtn()
	{
		guestLoginBtn.interactable = false;
		socialMediaManager.univesalSMMObj.logInAsGuest();
	}
}
