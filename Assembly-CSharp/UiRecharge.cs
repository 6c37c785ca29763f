/*
 * Represents a recharge offer row with a button, a bonus badge and its label, a gold amount and
 * unit, and a money logo, amount and unit. The copy constructor makes new instances of all eight
 * sub-controls from a template row, and CreateChild registers them. Values are set directly on the
 * public child labels because this control has no text setters of its own.
 */
using UnityEngine;
//call 不存储信息的界面
[System.Serializable]
public class UiRecharge : UiControl {
    public UiButton mRechargeBtn;
    public UiBox mBonusBg;
    public UiLabel mRechargeBonus;
    public UiLabel mGoldValue;
    public UiBox mGoldUnit;
    public UiBox mMoneyLogo;
    public UiLabel mMoneyValue;
    public UiBox mMoneyUnit;

    public UiRecharge() { }
    public UiRecharge(UiRecharge other)
        : base(other)
    {
        this.mRechargeBtn = new UiButton(other.mRechargeBtn);
        this.mBonusBg = new UiBox(other.mBonusBg);
        this.mRechargeBonus = new UiLabel(other.mRechargeBonus);
        this.mGoldValue = new UiLabel(other.mGoldValue);
        this.mGoldUnit = new UiBox(other.mGoldUnit);
        this.mMoneyLogo = new UiBox(other.mMoneyLogo);
        this.mMoneyValue = new UiLabel(other.mMoneyValue);
        this.mMoneyUnit = new UiBox(other.mMoneyUnit);
    }

    public override void CreateChild()
    {
        this.AddChild(mRechargeBtn);
        this.AddChild(mBonusBg);
        this.AddChild(mRechargeBonus);
        this.AddChild(mGoldValue);
        this.AddChild(mGoldUnit);
        this.AddChild(mMoneyLogo);
        this.AddChild(mMoneyValue);
        this.AddChild(mMoneyUnit);
    }

    virtual public void RefreshUI() { }
    virtual public void DoButtonAction(UiControl button)
    {
        if (button == mRechargeBtn)
        {
        }
    }
     public override  void OnProcessResume()
    {
        // Only the three labels get the resume call; the boxes and the button are left alone.
        mGoldValue.OnProcessResume();
        mMoneyValue.OnProcessResume();
        mRechargeBonus.OnProcessResume();
    }

    virtual public void VisibleBonus(bool visible) 
    {
        // The bonus badge and its label are shown or hidden together.
        mBonusBg.SetVisible(visible);
        mRechargeBonus.SetVisible(visible);
    }
    public override void Main()
    {
        
    }
}
