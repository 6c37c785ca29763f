/*
 * Shows another player's rank row with a name, an icon, up to two item icons and a ping readout;
 * the player id and rank flag are only stored for callers to read back.
 */
using UnityEngine;

[System.Serializable]
public class UiOtherPlayerRank : UiControl {
    public UiBox _Background;
    public UiLabel _PlayerName;
    public UiBox _IconImage;
    public UiBox[] _PropIcon;
    public UiBox _PingImage;
    public UiLabel _Ping;
    private readonly int PROP_MAX;
    private int _PlayerId;
    private bool _HasRankFlag = false;

    public UiOtherPlayerRank() {
        PROP_MAX = 2;
        // Two empty slots; each must hold a box before ResetPropIcon or UpdatePropIcon reaches it.
        _PropIcon = new UiBox[PROP_MAX];
    }

    public override void CreateChild() {
        base.AddChild(_Background);
        base.AddChild(_PlayerName);
        base.AddChild(_IconImage);
        base.AddChild(_PropIcon);
        // _Ping is added as a child here, like _PingImage.
        base.AddChild(_PingImage);
        base.AddChild(_Ping);
    }

    /// <summary>
    /// The ping is printed as plain decimal text, and the given texture replaces the ping icon.
    /// </summary>
    public virtual void SetPing(int ping, Texture2D tex) {
        _Ping.SetText(ping.ToString());
        _PingImage.SetTexture(tex);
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

    public virtual bool HasRankFlag() {
        return _HasRankFlag;
    }

    public virtual void SetRankFlag(bool flag) {
        _HasRankFlag = flag;
    }

    /// <summary>
    /// Clears every slot's texture to null and leaves the boxes in place.
    /// </summary>
    public virtual void ResetPropIcon() {
        var i = 0;
        while (i < _PropIcon.Length) {
            _PropIcon[i].SetTexture(null);
            ++i;
        }
    }

    public virtual void UpdatePropIcon(int index, Texture2D tex) {
        // Indexes outside 0 to PROP_MAX - 1 are ignored without notice.
        if (index < 0 || index >= PROP_MAX)
            return;
        _PropIcon[index].SetTexture(tex);
    }

    public override void Main() {
    }
}
