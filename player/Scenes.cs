// The scene builders of the start program, one for each build index the scripts load. A scene holds
// only the objects, components, names, tags, layers and field values that the scripts find or are
// wired to; there is no art, a texture is a blank placeholder.
using UnityEngine;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene(0, Menu);
		Host.RegisterScene(1, LoadingRoom);
		Host.RegisterScene(2, SinglePlayerTable);
		Host.RegisterScene(5, SinglePlayerTable);
		Host.RegisterScene(4, SkillShotTable);
		Host.RegisterScene(6, SkillShotTable);
		Host.RegisterScene(3, TwoDeviceTable);
		Host.RegisterScene(7, TwoDeviceTable);
	}

	public static Texture2D Blank(string name)
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	public static GameObject Obj(string name, Transform parent)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent;
		return g;
	}

	public static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	// A GUI texture at (x, y) in screen fractions, w by h of the screen.
	public static GUITexture Image(Transform parent, string name, float x, float y, float w, float h)
	{
		GameObject g = Obj(name, parent);
		g.transform.localPosition = new Vector3(x, y, parent == null ? 0f : 1f);
		g.transform.localScale = new Vector3(w, h, 1f);
		GUITexture texture = Add<GUITexture>(g);
		texture.texture = Blank(name);
		return texture;
	}

	public static GUIText Text(Transform parent, string name, float x, float y, string text)
	{
		GameObject g = Obj(name, parent);
		g.transform.localPosition = new Vector3(x, y, 0f);
		GUIText label = Add<GUIText>(g);
		label.text = text;
		label.fontSize = 16;
		return label;
	}

	// A button of a screen on row i, from the top.
	public static GUIItemButton Button(Transform screen, string name, int row)
	{
		GUIItemButton button = Add<GUIItemButton>(Image(screen, name, 0.5f, 0.95f - 0.07f * row, 0.3f, 0.06f).gameObject);
		button._texNormalState = button.guiTexture.texture;
		return button;
	}

	// A screen prefab: a GUIItemsManager of type T with buttons named in rows.
	public static T MakeScreen<T>(string name, params string[] buttons) where T : GUIItemsManager
	{
		GameObject g = new GameObject(name);
		T screen = Add<T>(g);
		for (int i = 0; i < buttons.Length; i++)
			Button(g.transform, buttons[i], i);
		return screen;
	}

	public static GUIItemButton Child(Component screen, string name)
	{
		return screen.transform.Find(name).GetComponent<GUIItemButton>();
	}

	public static ScreenManager Screens(string first, params Component[] screens)
	{
		ScreenManager manager = Add<ScreenManager>(new GameObject("ScreenManager"));
		manager._screens = new GameObject[screens.Length];
		for (int i = 0; i < screens.Length; i++)
			manager._screens[i] = Host.Prefab(screens[i].gameObject);
		manager.LoadScreen(first);
		return manager;
	}

	public static Camera MakeCamera(string name, Vector3 position, Vector3 euler)
	{
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.transform.eulerAngles = euler;
		Camera camera = Add<Camera>(g);
		Add<AdjustCameraViewPort>(g);
		return camera;
	}
}
