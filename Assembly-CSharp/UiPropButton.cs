using System;
using UnityEngine;

/// <summary>
/// A prop's button in the race: a touch button with the number of that prop held written over it.
/// </summary>
[Serializable]
public class UiPropButton : UiTouchButton
{
	public UiNumber mNumber = new UiNumber();

	public override void CreateChild()
	{
		AddChild(mNumber);
	}

	public virtual void SetPropNumber(int number)
	{
		mNumber.SetCurValue(number);
	}

	public virtual int GetPropNumber()
	{
		return mNumber.GetCurValue();
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		GUI.BeginGroup(GetRect());
		mNumber.Render(renderState);
		GUI.EndGroup();
	}
}
