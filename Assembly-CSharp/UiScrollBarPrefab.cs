/*
 * Serializable holder for a scroll bar's size and textures. It keeps normal, hover, pressed and
 * disabled textures for the LT and RB buttons, and normal, hover and pressed textures for the drag
 * button.
 */
using System;
using UnityEngine;

[Serializable]
public class UiScrollBarPrefab : MonoBehaviour
{
    public UiSize _Size = new UiSize();

    public UnityEngine.Texture2D _LTButtonNormal = null;

    public UnityEngine.Texture2D _LTButtonHover = null;

    public UnityEngine.Texture2D _LTButtonPressed = null;

    public UnityEngine.Texture2D _LTButtonDisable = null;

    public UnityEngine.Texture2D _RBButtonNormal = null;

    public UnityEngine.Texture2D _RBButtonHover = null;

    public UnityEngine.Texture2D _RBButtonPressed = null;

    public UnityEngine.Texture2D _RBButtonDisable = null;

    public UnityEngine.Texture2D _DragButtonNormal = null;

    public UnityEngine.Texture2D _DragButtonHover = null;

    public UnityEngine.Texture2D _DragButtonPressed = null;

    public virtual void Main()
    {
    }
}
