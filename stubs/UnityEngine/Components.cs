// Stand-in for the Unity engine's Animator and ParticleSystem: plain state, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetTrigger(string name) { }
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
		public void Play(int stateNameHash) { }
		public void StopPlayback() { }

		public static int StringToHash(string name)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}
	}

	/// <summary>Alive for its duration after it is made, or until stopped when it loops.</summary>
	public class ParticleSystem : Component
	{
		public bool loop;
		public float duration = 1f;
		[System.NonSerialized] float startTime = Time.time;
		[System.NonSerialized] bool stopped;

		public void Stop() { stopped = true; }
		public bool IsAlive(bool withChildren) { return !stopped && (loop || Time.time - startTime < duration); }
	}
}
