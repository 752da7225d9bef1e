/*
 * Declares GUI item manager lifecycle states and the kinds of GUI item.
 */
using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE
{
Enter
,Settled
,Exiting
,ExitComplete 
}

public enum eGUI_ITEM_TYPE
{
 Item
,Image   
,Text
,Button
,AnimatingImage
}
