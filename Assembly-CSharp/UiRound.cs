using System;

/// <summary>
/// A count out of a total, as "2/3": the lap of the race or the place among the racers.
/// </summary>
[Serializable]
public class UiRound : UiLabel
{
	public uint mCurRound;
	public uint mTotalRound;

	public override void Init()
	{
		UpdateText();
	}

	public virtual void SetCurRound(uint round)
	{
		mCurRound = round;
		UpdateText();
	}

	public virtual void SetTotalRound(uint round)
	{
		mTotalRound = round;
		UpdateText();
	}

	private void UpdateText()
	{
		SetText(mCurRound + "/" + mTotalRound);
	}
}
