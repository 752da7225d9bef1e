/*
 * Draws a full-screen background texture picked by index, with a button toggling the first two.
 */
using System;
using UnityEngine;

[Serializable]
public class shadowfollow : MonoBehaviour
{
    public Texture[] bgTexture = null;

    public int index;

    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "Switch"))
        {
            // Any nonzero index becomes 0, so the toggle only alternates 0 and 1.
            index = index != 0 ? 0 : 1;
        }
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgTexture[index], ScaleMode.StretchToFill, true, 10f);
    }

    public shadowfollow()
    {
        index = 0;
    }
}
