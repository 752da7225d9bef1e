using UnityEngine;

/// <summary>
/// A clickable item of a screen; its GameObject's name is what the screen's handler matches on.
/// </summary>
public class GUIItem : MonoBehaviour
{
}
