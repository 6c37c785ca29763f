/// <summary>
/// Top bar showing the player's level, money and coin as numbers beside their icons; on a
/// resolution change, the money and coin groups are placed at one third and two thirds of the bar
/// width.
/// </summary>
[System.Serializable]
public class UiSelfInfoBar : UiControl {
    public UiBox mMyInfoBackground;
    public UiBox mTexLevel;
    public UiBox mTexMoney;
    public UiBox mTexCoin;
    public UiNumber mNumLevel;
    public UiNumber mNumMoney;
    public UiNumber mNumCoin;

    public UiSelfInfoBar() {
    }

    public override void CreateChild() {
        AddChild(mMyInfoBackground);
        AddChild(mTexLevel);
        AddChild(mTexMoney);
        AddChild(mTexCoin);
        AddChild(mNumLevel);
        AddChild(mNumMoney);
        AddChild(mNumCoin);
    }

    public virtual void SetLevel(int level) {
        mNumLevel.SetCurValue(level);
    }

    public virtual void SetMoney(int money) {
        mNumMoney.SetCurValue(money);
    }

    public virtual void SetCoin(int coin) {
        mNumCoin.SetCurValue(coin);
    }

    public override void OnChangeResolution() {
        // E.g. a bar 600 wide puts the money icon at x 200 with its number just after the icon,
        // and the coin icon at x 400; the level group is not moved.
        var rect = GetRect();
        mTexMoney.SetX((int)(rect.width / 3));
        mNumMoney.SetX((int) (rect.width / 3 + mTexMoney.GetWidth()));
        mTexCoin.SetX((int) (rect.width / 3 * 2));
        mNumCoin.SetX((int)(rect.width / 3 * 2 + mTexCoin.GetWidth()));
    }

    public override void Main() {
    }
}
