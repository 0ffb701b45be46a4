// Stand-in for the Cartoon FX plug-in: stops the looping particle system on its object after its duration.
using UnityEngine;

public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;

	void OnEnable()
	{
		Invoke("StopEffect", effectDuration);
	}

	void StopEffect()
	{
		ParticleSystem system = GetComponent<ParticleSystem>();
		if (system != null) system.Stop();
	}
}
