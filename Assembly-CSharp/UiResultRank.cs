/*
 * Draws a result grade image chosen by index. SetCurValue stores the index, and Draw takes that
 * entry of mRankTexture and draws it at its own pixel size from the control's top-left corner.
 */
using UnityEngine;
/// <summary>
/// 成绩排名
/// </summary>
[System.Serializable]
public class UiResultRank : UiControl
{
	public Texture2D[]	mRankTexture;	//成绩等级图片
	
	private Texture2D	mCurTexture;	// 当前使用的背景图
	private int			mCurRank;		// 当前所处的等级
	//--- constructors ---
	public UiResultRank()
	{
		// Creates four grade slots, so Draw accepts indices 0 to 3 unless the array is replaced.
		mRankTexture = new Texture2D[4];
	}
	virtual public void	SetCurValue(int val) { mCurRank = val; }
	virtual public int	GetCurValue() { return mCurRank;		    }
	protected override void Draw(UiRenderState renderState)
	{
        if (Event.current.type != EventType.Repaint)
            return;

        // An index outside the array draws nothing.
        if (mCurRank < 0 || mCurRank >= mRankTexture.Length)
            return;

        GUI.BeginGroup(GetRect());
        Texture2D newTexture = mRankTexture[mCurRank];

        // Empty slots are skipped through Unity's object truth check.
        if (newTexture)
            GUI.DrawTexture(new Rect(0, 0, newTexture.width, newTexture.height), newTexture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(newTexture));
        GUI.EndGroup();
    }
    public override void Main()
    {

    }
}
