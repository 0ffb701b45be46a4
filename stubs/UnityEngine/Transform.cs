// Stand-in for the Unity engine: Transform (position = parent's position + localPosition) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } }

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 position
		{
			// World position is the parent's world position plus localPosition here, whereas Unity
			// also applies the parents' rotation and scale.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>
		/// rotation is only localRotation in this stub, whereas Unity combines it with the parents'
		/// rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) PlayerLoop.ActiveChanged(gameObject, !was);
		}

		/// <summary>Finds a child by name, or a descendant by a path of names separated by '/'.</summary>
		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.gameObject.name == part && !child.destroyed) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal virtual void CopyTo(Transform other)
		{
			other.localPosition = localPosition;
			other.localRotation = localRotation;
			other.localScale = localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin = new Vector2(-50, -50);
		public Vector2 offsetMax = new Vector2(50, 50);

		public Vector2 sizeDelta
		{
			get { return offsetMax - offsetMin; }
			set
			{
				Vector2 centre = (offsetMin + offsetMax) / 2f;
				offsetMin = centre - value / 2f;
				offsetMax = centre + value / 2f;
			}
		}

		public Rect rect { get { Vector2 s = sizeDelta; return new Rect(-s.x / 2f, -s.y / 2f, s.x, s.y); } }

		internal override void CopyTo(Transform other)
		{
			base.CopyTo(other);
			var r = (RectTransform)other;
			r.offsetMin = offsetMin;
			r.offsetMax = offsetMax;
		}
	}
}
