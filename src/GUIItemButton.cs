using UnityEngine;

/// <summary>
/// A button item; when its state changes after the first frame, its GUITexture shows the texture of the new state:
/// disabled, pressed (hover), released on (selected) or normal. A disabled button is not
/// selectable.
/// </summary>
public class GUIItemButton : GUIItem
{
	public Texture _texNormalState;
	public Texture _texHoverState;
	public Texture _texSelectedState;
	public Texture _texDisabledState;
	private Texture mShownState;
	private bool mShown;

	public void ShowState(bool pointerOver)
	{
		Texture texture = !enabled ? _texDisabledState
			: pointerOver && Input.GetMouseButtonUp(0) ? _texSelectedState
			: pointerOver && Input.GetMouseButton(0) ? _texHoverState
			: _texNormalState;
		if (mShown && texture != mShownState && guiTexture != null && texture != null)
			guiTexture.texture = texture;
		mShownState = texture;
		mShown = true;
	}
}
