/*
 * Controls a flashing star through the Animator found under starImg. startFlashing sets
 * pwrAnimFlag to 1 and plays the fading state. stopFlashing sets it back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class pwrupStarAnimationScript : MonoBehaviour
{
    public Image starImg;
    Animator contentPanelAnimator;

	/// <summary>
	/// starImg must already be assigned when Awake runs, or the lookup throws.
	/// </summary>
	void Awake () {

        // Awake leaves this null when the star has no Animator.
        contentPanelAnimator = starImg.gameObject.GetComponentInChildren<Animator>();

	}

    public void stopFlashing()
    {
        if (contentPanelAnimator != null)
            contentPanelAnimator.SetInteger("pwrAnimFlag", 0);
    }

    public void startFlashing()
    {
        if (contentPanelAnimator != null)
        {
            // This leaves recorder playback mode before the flag is set and the state is played by
            // its hash.
            contentPanelAnimator.StopPlayback();
            contentPanelAnimator.SetInteger("pwrAnimFlag", 1);
            int animHash = Animator.StringToHash("powerUpStarFadingAnim");
            contentPanelAnimator.Play(animHash);
        }
    }
}
