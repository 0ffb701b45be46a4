using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The plainest way to lay out a scene in code: named UI objects, placeholder art and sounds, and
/// prefabs kept out of the screen under inactive holders.
/// </summary>
public static class Ui
{
	static GameObject sceneAssets, keptAssets;

	public static GameObject Node(string name, Transform parent)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Node(name, parent);
		go.SetActive(false);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Image Picture(string name, Transform parent, string sprite)
	{
		Image image = Add<Image>(name, parent);
		image.sprite = sprite == null ? null : Sprite(sprite);
		return image;
	}

	/// <summary>A button with its Image and a child "Text" holding its label.</summary>
	public static Button Button(string name, Transform parent, string label, UnityAction onClick)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		Label("Text", go.transform, label);
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	public static Sprite Sprite(string name) { return new Sprite { name = name }; }

	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>A prefab of the scene: an active object under an inactive holder, so only its copies show and run.</summary>
	public static GameObject Prefab(string name) { return Node(name, Holder(ref sceneAssets, false).transform); }

	/// <summary>A prefab a kept object uses, living across scene loads.</summary>
	public static GameObject KeptPrefab(string name) { return Node(name, Holder(ref keptAssets, true).transform); }

	static GameObject Holder(ref GameObject holder, bool kept)
	{
		if (holder == null)
		{
			holder = new GameObject("(prefabs)");
			holder.SetActive(false);
			if (kept) Object.DontDestroyOnLoad(holder);
		}
		return holder;
	}

	public static void Camera()
	{
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	/// <summary>Every scene's canvas, tagged canvasMain, with the no-internet popup masterSdkClass wires.</summary>
	public static Transform Canvas()
	{
		GameObject canvas = Node("canvasMain", null);
		canvas.tag = "canvasMain";
		Transform popup = Hidden("internetDetectorPopUp", canvas.transform).transform;
		Transform inner = Node("NoInternetPopup", popup).transform;
		Label("message", inner, "No internet connection");
		Button("retrybtn", inner, "Retry", null);
		Button("quiteBtn", inner, "Quit", null);
		return canvas.transform;
	}
}
