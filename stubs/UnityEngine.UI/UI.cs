// Stand-in for Unity's UI module (UnityEngine.UI) and its events (UnityEngine.Events): plain state,
// nothing drawn; a host presses a Button by invoking its onClick.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[System.Serializable]
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }

		internal UnityEvent Copy()
		{
			var copy = (UnityEvent)MemberwiseClone();
			copy.listeners = new List<UnityAction>(listeners);
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Outline : Behaviour { }

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		/// <summary>
		/// Here image is any Image on the same object; Unity returns the target graphic as an
		/// Image, which may sit elsewhere or be null.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float _min, _max = 1f, _value;

		public float minValue { get { return _min; } set { _min = value; this.value = _value; } }
		public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }
		public float value { get { return _value; } set { _value = value < _min ? _min : value > _max ? _max : value; } }
	}
}
