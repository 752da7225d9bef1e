using UnityEngine;

/// <summary>
/// A button item; its GUITexture shows the texture of its state: disabled, pressed (hover),
/// released on (selected) or normal. A disabled button is not selectable.
/// </summary>
public class GUIItemButton : GUIItem
{
	public Texture _texNormalState;
	public Texture _texHoverState;
	public Texture _texSelectedState;
	public Texture _texDisabledState;

	public void ShowState(bool pointerOver)
	{
		Texture texture = !enabled ? _texDisabledState
			: pointerOver && Input.GetMouseButtonUp(0) ? _texSelectedState
			: pointerOver && Input.GetMouseButton(0) ? _texHoverState
			: _texNormalState;
		if (guiTexture != null && texture != null)
			guiTexture.texture = texture;
	}
}
