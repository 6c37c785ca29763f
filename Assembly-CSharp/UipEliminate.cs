using System;

/// <summary>
/// The clock of an eliminate race: the warm-up, then the time to the next elimination, with the
/// warm-up sign while it lasts and, after each elimination, how many were racing before it.
/// </summary>
[Serializable]
public class UipEliminate : UipSurvival
{
	private const float ELIMINATE_SHOW_TIME = 2.0f;

	public UiBox	mWarmup;
	public UiNumber	mEliminate;

	public override void CreateChild()
	{
		base.CreateChild();
		AddControl(mWarmup);
		AddControl(mEliminate);
		mWarmup.Hide();
		mEliminate.Hide();
	}

	public virtual void StarWarmup()
	{
		mWarmup.Show();
	}

	public virtual void EndWarmup()
	{
		mWarmup.Hide();
	}

	public virtual void ShowEliminate(int playerCount)
	{
		mEliminate.SetCurValue(playerCount);
		mEliminate.Show();
		CancelInvoke("HideEliminate");
		Invoke("HideEliminate", ELIMINATE_SHOW_TIME);
	}

	private void HideEliminate()
	{
		mEliminate.Hide();
	}
}
