using UnityEngine;

// Scenes still to be written; each moves to its own file Scenes.<Name>.cs when written.
public static partial class Scenes
{
	static void LevelSelection() { Ui.Camera(); Ui.Canvas(); }
	static void CardSelectionScene() { Ui.Camera(); Ui.Canvas(); }
	static void PlayScene() { Ui.Camera(); Ui.Canvas(); }
	static void SummaryScene() { Ui.Camera(); Ui.Canvas(); }
	static void InAppScene() { Ui.Camera(); Ui.Canvas(); }
}
