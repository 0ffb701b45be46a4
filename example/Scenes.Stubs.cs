using UnityEngine;

// Scenes still to be written; each moves to its own file Scenes.<Name>.cs when written.
public static partial class Scenes
{
}
