/*
 * Serialized pair of a GUI skin and label text, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class UiSkinButton
{
	public GUISkin _useGuiSkin;

	public string _text;

	public virtual void Main()
	{
	}
}
