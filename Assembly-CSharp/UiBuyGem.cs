/*
 * Represents one buyable gem pack. It holds a background, a frame, labels for gem count, price,
 * discount and discount count, a discount badge and a click button. The copy constructor builds
 * new instances of all eight sub-controls from a template pack, so each offer gets its own set,
 * and CreateChild then registers them. Callers fill each part through the setters. OnButtonClick
 * only tells the caller whether the pressed button belongs to this pack.
 */
using UnityEngine;
using CarPhy;
/// <summary>
/// 钻石购买项
/// </summary>
[System.Serializable]
public class UiBuyGem : UiControl
{
	public UiBox mBg;
    public UiBox mBoundBg;
    public UiLabel mGemCntLbl;
    public UiLabel mPriceLbl;
    public UiBox mDiscountBg;
    public UiLabel mDiscountLbl;
    public UiButton mClickBtn;
	public UiLabel mDiscountCnt;
    //-----------------------UiControl--------------------------
    public UiBuyGem(){}
    public UiBuyGem(UiBuyGem other)
        : base(other)
    {
        mBg = new UiBox(other.mBg);
        mBoundBg = new UiBox(other.mBoundBg);
        mGemCntLbl = new UiLabel(other.mGemCntLbl);
        mPriceLbl = new UiLabel(other.mPriceLbl);
        mDiscountBg = new UiBox(other.mDiscountBg);
        mDiscountLbl = new UiLabel(other.mDiscountLbl);
        mClickBtn = new UiButton(other.mClickBtn);
		mDiscountCnt = new UiLabel (other.mDiscountCnt);
    }
    public override void CreateChild()
    {
		// Registers the instances made by the copy constructor. A pack built with the empty
		// constructor relies on the serialized fields already being set when this runs.
		AddChild(mBg);
	    AddChild(mBoundBg);
        AddChild(mGemCntLbl);
        AddChild(mPriceLbl);
		AddChild(mDiscountBg);
        AddChild(mDiscountLbl);
        AddChild(mClickBtn);
		AddChild(mDiscountCnt);
    }
    //----------------------------------------------------------
    //---------------------UiCallerInterface--------------------
    virtual public bool OnButtonClick(UiButton button)
    {
        // This is a reference comparison. It is true only for this pack's own button instance, so
        // a parent holding many cloned packs can ask each one whether it was pressed.
        return (button == mClickBtn);
    }
    //----------------------------------------------------------
    //---------------------UiCtrlInterface--------------------
    virtual public void SetPriceStr(string price) { mPriceLbl.SetText(price); }
    virtual public void SetDiscountStr(string discountStr){mDiscountLbl.SetText(discountStr);}
    virtual public void SetContentStr(string contentStr) { mGemCntLbl.SetText(contentStr); }
	virtual public void SetDiscountCnt(string discountCntStr){mDiscountCnt.SetText(discountCntStr);}
    /// <summary>
    /// The texture is fetched through ObjectLoader on every call, and nothing is cached in this
    /// control.
    /// </summary>
    virtual public void SetGemBG(string bgPath) { mBg.SetTexture(ObjectLoader.LoadTexture2D(bgPath)); }
	virtual public void VisibleDiscountCnt(bool visible){mDiscountCnt.SetVisible(visible);}
    //----------------------------------------------------------
 	public override void OnProcessResume()
	{
		// Only the four labels get the resume call; the boxes and the button are left alone.
		mGemCntLbl.OnProcessResume ();
		mPriceLbl.OnProcessResume ();
		mDiscountLbl.OnProcessResume ();
		mDiscountCnt.OnProcessResume ();
	}
    public override void Main()
    {

    }

}
