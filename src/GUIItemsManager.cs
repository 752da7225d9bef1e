using UnityEngine;

/// <summary>
/// Base of every screen. A screen enters, settles at the end of its first frame, and only then
/// takes input; closing it exits at the end of the frame and removes it.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public eGUI_ITEMS_MANAGER_STATE meState;
	public ScreenManager _screenManager;

	/// <summary>
	/// Screens call this from Start. The screen's ScreenManager is its parent.
	/// </summary>
	public void Init()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Enter;
		_screenManager = transform.parent.GetComponent<ScreenManager>();
		_screenManager.mcurGUIItemsManager = this;
	}

	void Update()
	{
		checkUserButtonInput();
	}

	void LateUpdate()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Enter)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
		else if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.ExitComplete;
			OnExitAnimationCompleted();
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// A release over an active, enabled item selects it: an item that carries a StickUIManager
	/// loads that screen, and every item goes to OnSelectedEvent. The back key calls OnBackButton
	/// once the screen is settled.
	/// </summary>
	public void checkUserButtonInput()
	{
		GUIItem selected = null;
		foreach (GUIItem item in GetComponentsInChildren<GUIItem>())
		{
			GUIElement element = item.GetComponent<GUIElement>();
			bool over = element != null && element.HitTest(Input.mousePosition);
			if (item is GUIItemButton)
				((GUIItemButton)item).ShowState(over);
			if (over && Input.GetMouseButtonUp(0) && item.enabled
				&& (selected == null || item.transform.position.z > selected.transform.position.z))
				selected = item;
		}
		if (selected != null)
		{
			StickUIManager stickUI = selected.GetComponent<StickUIManager>();
			if (stickUI != null && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
				_screenManager.LoadScreen(stickUI._screenToLoad);
			OnSelectedEvent(selected);
		}
		if (Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
			OnBackButton();
	}

	public void CloseCurrentScreen()
	{
		if (meState != eGUI_ITEMS_MANAGER_STATE.ExitComplete)
			meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnBackButton()
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}
}
