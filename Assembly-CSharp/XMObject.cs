/*
 * Base for drawable pieces held by a host. It stores an object type, the host reference, a
 * visibility flag and the XMElement it shows. XMObject_Image sets its type in its constructor, and
 * subclasses react to visibility changes by overriding OnSeeInHostChanged.
 */
using System;

[Serializable]
public class XMObject : UiControl
{
    [Serializable]
    public enum EType
    {
        Unknow = 0,
        Text,                   // [文字块类型]
        Image,                  // [图片块类型]
        TextBtn,                // [文字按钮块类型]
        ImageBtn,               // [图片按钮块类型]
        Item,                   // [物品块类型]
    }

    protected EType mType;
    protected IXMObjectHost mHost;  // 宿主
    protected bool mSeeInHost;      // 是否可视
    protected XMElement mElement;

    public XMObject()
    {
        mType = EType.Unknow;
        mHost = null;
        mSeeInHost = false;
        mElement = null;
    }

    public virtual EType GetObjType() { return mType; }

    // 设置宿主
    public virtual void SetHost(IXMObjectHost host) { mHost = host; }

    public virtual void SetElement(XMElement element) { mElement = element; }
    public virtual XMElement GetElement() { return mElement; }

    public virtual bool IsSeeInHost() { return mSeeInHost; }
    public virtual void ChangeSeeInHost(bool see)
    {
        // The hook fires only on an actual change: two calls with true, starting from false,
        // notify once. The flag is already updated when the hook runs.
        bool seeOld = IsSeeInHost();
        mSeeInHost = see;
        if(seeOld != mSeeInHost) OnSeeInHostChanged(mSeeInHost);
    }

    // 获取宿主，如果没有则返回NULL
    protected virtual IXMObjectHost GetHost() { return mHost; }
    protected virtual void SetObjType(EType type) { mType = type; }

    protected virtual void OnSeeInHostChanged(bool see) { }

    public override void Main()
    {

    }
}
