// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfInternal = true;
		internal bool keep;
		string _tag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Attach(transform);
			PlayerLoop.Register(this);
			foreach (Type t in components)
				if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool activeSelf { get { return activeSelfInternal; } }
		public bool activeInHierarchy
		{
			get { return activeSelfInternal && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfInternal == value) return;
			bool was = activeInHierarchy;
			activeSelfInternal = value;
			if (was != activeInHierarchy) PlayerLoop.ActiveChanged(this, !was);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			PlayerLoop.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, includeInactive, found);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here; Unity throws for it.
			var found = new List<GameObject>();
			foreach (GameObject go in PlayerLoop.objects)
				if (go.tag == tag && go.activeInHierarchy) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject != null ? gameObject.name : base.name; }
			set { if (gameObject != null) gameObject.name = value; else base.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledInternal = true;

		public bool enabled
		{
			get { return enabledInternal; }
			set
			{
				if (enabledInternal == value) return;
				enabledInternal = value;
				// Only turning on calls back (OnEnable); turning off calls nothing here, whereas
				// Unity calls OnDisable on an active, enabled behaviour.
				if (value && gameObject != null && gameObject.activeInHierarchy && awoken)
					PlayerLoop.Call(this, "OnEnable");
			}
		}

		public bool isActiveAndEnabled { get { return enabledInternal && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { PlayerLoop.Invoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }

		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }

		public static void print(object message) { Debug.Log(message); }
	}
}
