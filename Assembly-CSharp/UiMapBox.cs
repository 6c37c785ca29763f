/*
 * Represents a clickable map selection card. It shows a map image, the map name, the best time,
 * three star slots with earned-star overlays, and a lock icon. Setup stores a UiMapBoxData and
 * pushes it into the children through UpdateUi. ChangeSelect starts a colour fade toward mColor1
 * or mColor2, Tick advances that fade over mChangeTime seconds, and Draw applies the current
 * colour to GUI.color and to both labels before rendering the children.
 */
using UnityEngine;

/// <summary>
/// 地图的选择框
/// </summary>
[System.Serializable]
public class UiMapBox : UiButton
{
	/// <summary>
	/// 地图背景框
	/// </summary>
	public UiBox mBgBox;
	/// <summary>
	/// 地图信息框
	/// </summary>
	public UiBox mMapBox;
	/// <summary>
	/// Each array has three slots. The copy constructor requires the source arrays to hold at least
	/// three entries.
	/// </summary>
	public UiBox[] mStarList;
    public UiBox[] mGetStartList;
    public UiBox mLock;
    public UiLabel mMapName;
    public UiLabel mBestTime;
    public Color mColor1;
    public Color mColor2;
    
    /// <summary>
    /// Sets the length of the selection colour fade in seconds. Tick divides by this value.
    /// </summary>
    public float mChangeTime = 0.5f; 

    /// <summary>
    /// Holds the tint used when drawing. It starts as a default Color and moves toward mTargetColor
    /// while a fade plays.
    /// </summary>
    private Color mColorPass;
    private Color mTargetColor;
    private float mTimePass;
    private bool mPlay = false;
	private UiMapBoxData mMapData;



    public UiMapBox()
    {
        // Turns off the base button's scale-on-press effect for map cards.
        this.mPressScaleAnim = false;
    }

    public UiMapBox(UiMapBox other) : base(other)
    {
        this.mBgBox = new UiBox(other.mBgBox);
        this.mMapBox = new UiBox(other.mMapBox);
        this.mLock = new UiBox(other.mLock);
        this.mMapName = new UiLabel(other.mMapName);
        this.mBestTime = new UiLabel(other.mBestTime);
		mStarList = new UiBox[3];
        mGetStartList = new UiBox[3];
        mColor1 = other.mColor1;
        mColor2 = other.mColor2;
        mChangeTime = other.mChangeTime;
        for (int i = 0; i < 3; ++i)
		{
            mStarList[i] = new UiBox(other.mStarList[i]);
            mGetStartList[i] = new UiBox(other.mGetStartList[i]);
		}
    }
    public override void CreateChild()
    {
        AddChild(mBgBox);
        AddChild(mMapBox);
        AddChild(mLock);
        AddChild(mStarList);
        AddChild(mGetStartList);
        AddChild(mMapName);
        AddChild(mBestTime);
    }

    public virtual void Setup(UiMapBoxData mapData)
	{
		// A null argument keeps the data stored earlier and leaves the display unchanged.
		if (mapData == null)
			return;
		mMapData = mapData;
        UpdateUi();
	}

    public virtual void ChangeSelect(bool select)
    {
        mPlay = true;
        mTimePass = 0;
        mTargetColor = select ? mColor1 : mColor2;
        // No fade starts if the card already shows the target colour.
        if (mTargetColor == mColorPass)
            mPlay = false;
    }

    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
        // The fade only advances while the card is visible. A hidden card keeps its elapsed time
        // and continues the fade once it is visible again.
        if (IsVisible())
        {
            if (mPlay)
            {
                mTimePass += deltaTime;
                // Each frame lerps from the colour already reached, so the fade eases out. For
                // example, with mChangeTime 0.5 and 0.1-second frames, the first frame covers 20%
                // of the gap and the second covers 40% of what remains.
                mColorPass = Color.Lerp(mColorPass, mTargetColor, mTimePass / mChangeTime);
                // Once the time is used up, the colour snaps exactly to the target so that no
                // partial tint remains.
                if (mTimePass >= mChangeTime)
                {
                    mColorPass = mTargetColor;
                    mPlay = false;
                }
            }
        }
    }

    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);

        // Saves the global GUI colour so the tint does not carry over to controls drawn after this
        // card.
        Color color = GUI.color;
        GUI.color = mColorPass;
        GUI.BeginGroup(GetRect());
        mMapName.SetTextColor(mColorPass);
        mBestTime.SetTextColor(mColorPass);

        for (int i = 0; i < _ChildList.Count; ++i)
        {
            // Skips any child whose right edge lies left of the horizontal scroll offset, meaning
            // it is scrolled out of view on the left.
            if (GetX() + _ChildList[i].GetX() + _ChildList[i].GetWidth() < _ScrollOffset.x)
                continue;

            _ChildList[i].Render(renderState);
        }

        GUI.EndGroup();

        GUI.color = color;
    }

    private void UpdateUi()
	{
		if (mMapData == null)
			return;
		mMapBox.SetTexture(mMapData.mLevelData.GetMapTexture());
        mMapName.SetText(mMapData.mMapName);
        mBestTime.SetText(TimeHelper.GetMatchTimeString(mMapData.mBestTime));
        // All earned-star overlays are hidden first, and then the first mStarCount are shown. This
        // way a lower count clears stars left over from earlier data.
        for (int i = 0; i < 3; ++i)
            mGetStartList[i].Hide();
        for (int j = 0; j < mMapData.mStarCount; ++j)
            mGetStartList[j].Show();
		mLock.SetVisible (mMapData.mIsLock);
    }


    public override  void OnProcessResume()
    {
        mMapName.OnProcessResume();
        mBestTime.OnProcessResume();
    }
	public override  void Main()
	{
		
	}
};
