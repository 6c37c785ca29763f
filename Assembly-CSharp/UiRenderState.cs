using System;
using UnityEngine;

/// <summary>
/// Handed down through one page's drawing: the GUI event being drawn, and whether a modal page
/// lies above this one (then its controls must not take touches).
/// </summary>
[Serializable]
public class UiRenderState
{
	public bool mRenderBackModal;

	public UiRenderState(bool renderBackModal)
	{
		mRenderBackModal = renderBackModal;
	}

	public virtual EventType GetCurEvent()
	{
		return Event.current.type;
	}
}
