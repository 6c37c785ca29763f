/*
 * Represents a leaderboard entry with a rank badge, a rank number, and name, mobile and reward
 * labels. SetRank picks one of four badge textures based on the rank and prints the number. The
 * copy constructor makes new child controls but shares the four textures by reference, and
 * CreateChild registers the new controls.
 */
using UnityEngine;
/// <summary>
/// 排行榜子项
/// </summary>
[System.Serializable]
public class UiRank : UiControl
{
    public UiBox mBg;
    public UiBox mRankBg;
    public UiLabel mRankLbl;
    public UiLabel mNameLbl;
    public UiLabel mMobileLbl;
    public UiLabel mScoreLbl;
    public Texture2D mNo1Bg;
    public Texture2D mNo2Bg;
    public Texture2D mNo3Bg;
    public Texture2D mNoOtherBg;
    public UiRank() { }
    public UiRank(UiRank other)
        : base(other)
    {
        this.mBg = new UiBox(other.mBg);
        this.mRankBg = new UiBox(other.mRankBg);
        this.mRankLbl = new UiLabel(other.mRankLbl);
        this.mNameLbl = new UiLabel(other.mNameLbl);
        this.mMobileLbl = new UiLabel(other.mMobileLbl);
        this.mScoreLbl = new UiLabel(other.mScoreLbl);
        this.mNo1Bg = other.mNo1Bg;
        this.mNo2Bg = other.mNo2Bg;
        this.mNo3Bg = other.mNo3Bg;
        this.mNoOtherBg = other.mNoOtherBg;
    }
    public override void CreateChild()
    {
        this.AddChild(mBg);
        this.AddChild(mRankBg);
        this.AddChild(mRankLbl);
        this.AddChild(mNameLbl);
        this.AddChild(mMobileLbl);
        this.AddChild(mScoreLbl);
    }
    //-----------------UiCtrlInterface----------------------------
    virtual public void SetRank(int rank)
    {
        // Ranks 2 and 3 get their own badges, any rank of 1 or less gets the first-place badge,
        // and 4 or more gets mNoOtherBg. For example, rank 2 fails the first test and passes the
        // second.
        if (rank <= 1)
            mRankBg.SetTexture(mNo1Bg);
        else if (rank <= 2)
            mRankBg.SetTexture(mNo2Bg);
        else if (rank <= 3)
            mRankBg.SetTexture(mNo3Bg);
        else
            mRankBg.SetTexture(mNoOtherBg);
        // The number is printed exactly as passed, so a rank of 0 shows "0" on the first-place
        // badge.
        mRankLbl.SetText(rank.ToString());
    }
    override public void SetName(string name) { mNameLbl.SetText(name); }
    virtual public void SetMobile(string mobile) { mMobileLbl.SetText(mobile); }
    virtual public void SetReward(string reward) { mScoreLbl.SetText(reward); }
    public override void Main()
    {
    }
}
