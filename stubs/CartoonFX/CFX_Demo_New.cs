// Stand-in for the Cartoon FX plug-in's demo script: the game only holds a reference to it.
using UnityEngine;

public class CFX_Demo_New : MonoBehaviour
{
}
