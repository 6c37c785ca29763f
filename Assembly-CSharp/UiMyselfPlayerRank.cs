/// <summary>
/// Holds the local player's rank row, made of a background, a head viewport, a name label and an
/// icon, along with a player id and a rank flag that are only stored for callers to read back.
/// </summary>
[System.Serializable]
public class UiMyselfPlayerRank : UiControl {
    public UiBox _Background;
    public UiViewportBox _PlayerHead;
    public UiLabel _PlayerName;
    public UiBox _IconImage;
    private readonly int PROP_MAX;
    private int _PlayerId;
    private bool _HasRankFlag = false;

    public UiMyselfPlayerRank() {
        PROP_MAX = 2;
    }

    public override void CreateChild() {
        base.AddChild(_Background);
        base.AddChild(_PlayerHead);
        base.AddChild(_PlayerName);
        base.AddChild(_IconImage);
    }

    /// <summary>
    /// Of the children, only the head viewport is destroyed here.
    /// </summary>
    public virtual void OnPageDestroy() {
        _PlayerHead.Destroy();
    }

    public virtual void SetPlayerName(string name) {
        _PlayerName.SetText(name);
    }

    public virtual int GetPlayerId() {
        return _PlayerId;
    }

    public virtual void SetPlayerId(int id) {
        _PlayerId = id;
    }

    public virtual void SetPlayerHead(int id) {
    }

    public virtual bool HasRankFlag() {
        return _HasRankFlag;
    }

    public virtual void SetRankFlag(bool flag) {
        _HasRankFlag = flag;
    }

    public override void Main() {
    }
}
