// Stand-in for the Cartoon FX plug-in: destroys its object once its particle system is no longer alive.
using UnityEngine;

public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
	{
		ParticleSystem system = GetComponent<ParticleSystem>();
		if (system == null || !system.IsAlive(true)) Destroy(gameObject);
	}
}
