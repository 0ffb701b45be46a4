// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's null for destroyed objects,
// Destroy, DontDestroyOnLoad, Instantiate (the whole hierarchy, references re-pointed) and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { PlayerLoop.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { PlayerLoop.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object makes its whole root survive here; Unity logs a warning and does
			// nothing unless the object is a root.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type)
		{
			// Only components are searched, so asking for GameObject gives null here; Unity can
			// also find active GameObjects.
			foreach (Component c in PlayerLoop.components.ToArray())
				if (type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy) return c;
			return null;
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Clone(original, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			PlayerLoop.Defer();
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map, pairs);
				copy.name = source.name + "(Clone)";
				copy.transform.position = position;
				copy.transform.rotation = rotation;
				foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
			}
			finally { PlayerLoop.Undefer(); }
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.activeSelfInternal = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			source.transform.CopyTo(copy.transform);
			foreach (Component c in source.components.ToArray())
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				PlayerLoop.Added(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).enabledInternal = b.enabledInternal;
			bool engineType = from.GetType().Namespace != null && from.GetType().Namespace.StartsWith("UnityEngine");
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1) continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!engineType && f.FieldType.IsGenericType && !(f.FieldType.GetGenericTypeDefinition() == typeof(List<>))) continue;
					// An instance of a plain serializable class is shared by reference between
					// original and clone here; Unity serializes it, so the clone gets its own
					// copy.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value is Events.UnityEvent e) return e.Copy();
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}
}
