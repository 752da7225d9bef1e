using UnityEngine;

public class TempScreen : GUIItemsManager
{
	public TempScreen()
	{
	
	}
	
	void Start () 
	{
		Init();
	}
	
	/// <summary>
	/// GUI Item Managers event handling.
	/// </summary>
	/// <param name='item'>
	/// Item clicked.
	/// </param>
	public override void OnSelectedEvent (GUIItem item)
	{
		// Clicks are filtered by the settled state and then ignored.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			
		}
	}
}
