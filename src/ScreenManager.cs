using UnityEngine;

/// <summary>
/// Holds the screens of a scene as prefabs and keeps one open at a time, as a child of itself
/// named after the screen.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _screens;
	public GUIItemsManager mcurGUIItemsManager;

	public void LoadScreen(string screenName)
	{
		foreach (GameObject screen in _screens)
		{
			if (screen.name == screenName)
			{
				if (mcurGUIItemsManager != null)
					mcurGUIItemsManager.CloseCurrentScreen();
				GameObject opened = (GameObject)Instantiate(screen, screen.transform.position, screen.transform.rotation);
				opened.name = screenName;
				opened.transform.parent = transform;
				mcurGUIItemsManager = opened.GetComponent<GUIItemsManager>();
				return;
			}
		}
		Debug.Log("No screen named " + screenName);
	}
}
