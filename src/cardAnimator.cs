/*
 * Spins this object about its z axis a little on every frame from Update. StartRotationLerping and
 * FixedUpdate1 form a second path. StartRotationLerping records a start and a target rotation.
 * FixedUpdate1 blends toward that target, and once it is 90% done it flips the direction sign and
 * starts a new blend.
 */
using UnityEngine;

public class cardAnimator : MonoBehaviour {

	public static float timeTakenDuringSizeLerp = 4f;
	GameObject objectToRotate;

	private float fr;

	bool isSizeLerping = false;
	float timeStartedSizeLerping;
	Quaternion startSize;
	Quaternion endSize;
	float multiplier = 1;

	public bool shouldResize = true;
	// Use this for initialization
	void Start () {

		objectToRotate =this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		// The step is applied once per rendered frame, so the spin speed follows the frame rate.
		objectToRotate.transform.rotation = objectToRotate.transform.rotation * new Quaternion(0, 0, -0.005f, 1);
	}

	void StartRotationLerping() {
		isSizeLerping = true;
		timeStartedSizeLerping = Time.time;
		startSize = this.transform.localRotation;
		objectToRotate = this.gameObject;
		float increaseAmount = 0.005f;
		// The target keeps x and y and moves z by 0.005 times multiplier: it subtracts when
		// multiplier is 1 and adds when it is -1.
		endSize = new Quaternion (objectToRotate.transform.rotation.x, objectToRotate.transform.rotation.y, objectToRotate.transform.rotation.z - (increaseAmount * multiplier), 0);
	}

	void FixedUpdate1()
	{
			if (isSizeLerping)
			{
				float timeSinceStarted = Time.time - timeStartedSizeLerping;
				// The blend runs over 2 seconds, so the 0.9 check below fires at about 1.8
				// seconds.
				float percentageComplete = timeSinceStarted / 2f;

				objectToRotate.transform.rotation = Quaternion.Lerp(startSize, endSize, percentageComplete);

				if (percentageComplete >= .9f)
				{
					isSizeLerping = false;
					multiplier = multiplier * -1;
					print (multiplier);
					StartRotationLerping ();
				}
			}
	}
}
