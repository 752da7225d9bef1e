/*
 * A screen item with no members beyond those of GUIItem.
 */
using UnityEngine;

public class GUIItemImage : GUIItem
{
}
