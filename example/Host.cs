/*
 * Turns each typed line into one action on the running scene. Execute splits the line into a verb
 * and the rest, then lists the screen, presses a button, runs the player loop for some seconds or
 * stops. Show and Click both walk the active hierarchy through Screen and name objects by the
 * slash path from PathOf, so a path printed by show can be passed back to click. Click runs
 * PlayerLoop.RunStarts before it searches and one PlayerLoop.Frame after a press. The loop ends on
 * quit or once PlayerLoop.QuitRequested is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's typed commands: show, click PATH, wait SECONDS, quit.</summary>
public static class Host
{
	/// <summary>Runs one command; false when the program should end.</summary>
	public static bool Execute(string line)
	{
		// A split count of 2 keeps all text after the first space together: "click Canvas/My
		// Button" gives verb "click" and argument "Canvas/My Button". A blank line gives verb "",
		// which does nothing.
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
		case "":
			break;
		case "show":
			Console.Write(Show());
			break;
		case "click":
			if (!Click(argument)) Console.WriteLine("no active button at " + argument);
			break;
		case "wait":
			float seconds;
			// The invariant culture means "0.5" parses whatever the machine's locale is; "1,5"
			// fails and prints the usage line.
			if (float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) PlayerLoop.Run(seconds);
			else Console.WriteLine("usage: wait SECONDS");
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: show, click PATH, wait SECONDS, quit");
			break;
		}
		// Even when the command was not quit, the loop ends if the command left PlayerLoop's quit
		// flag set.
		return !PlayerLoop.QuitRequested;
	}

	public static string PathOf(GameObject go)
	{
		// Example: "Btn" under "Panel" under the root "Canvas" gives "Canvas/Panel/Btn". Sibling
		// objects with the same name share a path, and Click takes the first one in Screen order.
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	static IEnumerable<GameObject> Screen()
	{
		// Depth-first pre-order. Roots and children are pushed in reverse, so they pop in their
		// own order.
		var stack = new Stack<Transform>();
		foreach (GameObject root in PlayerLoop.AllGameObjects.Where(o => o.transform.parent == null).Reverse()) stack.Push(root.transform);
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			// Children are pushed only after this check, so an inactive object's whole subtree is
			// skipped.
			if (!t.gameObject.activeInHierarchy) continue;
			yield return t.gameObject;
			foreach (Transform child in t.Cast<Transform>().Reverse()) stack.Push(child);
		}
	}

	/// <summary>The scene's name, then each active object with a Text, Button, sprite or Slider, and the OnGUI buttons.</summary>
	public static string Show()
	{
		var screen = new StringBuilder("scene " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Screen())
		{
			Button button = go.GetComponent<Button>();
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			Slider slider = go.GetComponent<Slider>();
			if (button == null && text == null && (image == null || image.sprite == null) && slider == null) continue;
			screen.Append("  " + PathOf(go));
			if (button != null) screen.Append(button.interactable ? " [button]" : " [button, disabled]");
			if (text != null) screen.Append(" \"" + text.text + "\"");
			if (image != null && image.sprite != null) screen.Append(" <" + image.sprite.name + ">");
			if (slider != null) screen.Append(" [slider " + slider.value + ", min " + slider.minValue + ", max " + slider.maxValue + "]");
			screen.Append("\n");
		}
		foreach (string label in GUI.Buttons) screen.Append("  [gui] " + label + "\n");
		return screen.ToString();
	}

	/// <summary>Presses the active Button at that path, or the OnGUI button with that label, then runs a frame.</summary>
	public static bool Click(string path)
	{
		// This runs before the path lookup, so the lookup sees any hierarchy change it makes.
		PlayerLoop.RunStarts();
		// Only an active object that has a Button matches. A path to an object with only a Text
		// falls through to the OnGUI labels.
		GameObject target = Screen().FirstOrDefault(o => PathOf(o) == path && o.GetComponent<Button>() != null);
		if (target != null)
		{
			Button button = target.GetComponent<Button>();
			// A disabled button returns false without running a frame, and Execute then prints its
			// message.
			if (!button.interactable) return false;
			// A listener's exception is logged and not rethrown, so the frame still runs and the
			// command loop continues.
			try { button.onClick.Invoke(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }
		}
		else if (GUI.Buttons.Contains(path)) GUI.Click(path);
		else return false;
		PlayerLoop.Frame();
		return true;
	}
}
