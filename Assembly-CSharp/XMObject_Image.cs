/*
 * Draws one texture inside the control rectangle. SetTexturePath keeps the path and loads the
 * texture immediately through ObjectLoader, and Draw paints that texture with the stored
 * UIDrawTextureStyle.
 */
using System;
using UnityEngine;

[Serializable]
public class XMObject_Image : XMObject
{
    private const string DOWNLOAD_PARAM_RES_PATH = "Param_ResPath";

    private string mResPath;              // 图片资源路径
    private Texture mTexture;             // 图片
    private UIDrawTextureStyle mDrawTextureType;    // 图片绘制形式
    private bool mNeedDownload;							// 是否需要进行下载

    public XMObject_Image()
    {
        SetObjType(EType.Image);

        mResPath = string.Empty;
        mTexture = null;
        mDrawTextureType = null;
        mNeedDownload = false;
    }

    public virtual void SetTexturePath(string path)
    {
        mResPath = path;

        mTexture = ObjectLoader.LoadTexture(path);
    }

    public virtual string GetTexturePath() { return mResPath; }

    public virtual void SetDrawTextureStyle(UIDrawTextureStyle texStyle) { mDrawTextureType = texStyle; }

    protected override void OnSeeInHostChanged(bool see)
    {
    }

    protected override void Draw(UiRenderState renderState)
    {
        EventType curEvtType = renderState.GetCurEvent();
        // Drawing runs only for Repaint events; any other event passed to Draw does nothing.
        if (curEvtType != EventType.Repaint) return;

        // Unity's object test skips a null or destroyed texture, so a path that loaded nothing
        // draws nothing.
        if (!mTexture) return;
        UIDraw.DrawTexture(GetRect(), mTexture, mDrawTextureType);
    }

    public override void OnBeforeDestroy()
    {
    }

    public override void Main()
    {

    }
}
