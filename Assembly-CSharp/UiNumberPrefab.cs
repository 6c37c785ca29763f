/*
 * Holds a number texture laid out as ten equal-width cells, plus the spacing between them.
 */
using System;
using UnityEngine;

[Serializable]
public class UiNumberPrefab : MonoBehaviour
{
    public Texture2D _NumberTexture;

    public int _NumberSpace;

    public virtual int GetNumberSpace()
    {
        return _NumberSpace;
    }

    public virtual Texture2D GetNumberTexture()
    {
        return _NumberTexture;
    }

    public virtual int GetNumberWidth()
    {
        // This is integer division: a texture 205 pixels wide gives cells 20 pixels wide.
        return _NumberTexture.width / 10;
    }

    public virtual int GetNumberHeight()
    {
        return _NumberTexture.height;
    }

    public virtual void Main()
    {
    }
}
