/*
 * Names the screen states: none, gameplay, pause, confirm and game over.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public enum eScreenType : int
{
    NONE = 0,
    GAMEPLAY = 1,
    PAUSE = 2,
    CONFIRM = 3,
    GAMEOVER = 4,
}
