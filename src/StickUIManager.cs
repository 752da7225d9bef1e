/*
 * Holds a screen name in _screenToLoad and has no behaviour of its own.
 */
using UnityEngine;

public class StickUIManager : MonoBehaviour
{
	public string _screenToLoad;
}
