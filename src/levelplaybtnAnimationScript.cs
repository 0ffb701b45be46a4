/*
 * Start overwrites any Animator set in the Inspector with the first one found on this object or
 * its children.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class levelplaybtnAnimationScript : MonoBehaviour {

	public Animator contentPanelAnimator;



	void Start () {

		contentPanelAnimator = gameObject.GetComponentInChildren<Animator>();
	}

	public void onClick_LevelImage()
	{
	}

}
