/*
 * Shows one of six rank images. SetCurRank stores the rank and swaps the box's texture to the
 * matching image.
 */
using UnityEngine;
[System.Serializable]
public class UiRankNumber : UiBox
{
	public Texture2D mRank1;
	public Texture2D mRank2;
	public Texture2D mRank3;
	public Texture2D mRank4;
	public Texture2D mRank5;
	public Texture2D mRank6;
	private int mCurRank;
	public UiRankNumber(){}
	virtual public void SetCurRank(int rank)
    {
		mCurRank = rank;
		switch (mCurRank) {
		case 1:SetTexture(mRank1);break;
		case 2:SetTexture(mRank2);break;
		case 3:SetTexture(mRank3);break;
		case 4:SetTexture(mRank4);break;
		case 5:SetTexture(mRank5);break;
		case 6:SetTexture(mRank6);break;
		// Zero, negative values and anything above 6 all leave the box with no texture.
		default:SetTexture(null);break;
		}
	}
	public override void Main()
	{
		
	}
}
