using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of map tiles, copies of the mMapBox template, one per map, side by side with mSpace
/// between them, scrolled by the view's bar. A tile stands for the selected map while it is
/// disabled; it then fades to the selected colour.
/// </summary>
[Serializable]
public class UiMapScrollView : UiTouchScrollView
{
    public UiMapBox mMapBox = new UiMapBox();
    public int mSpace;

    private List<UiMapBox> mBoxList = new List<UiMapBox>();
    private List<bool> mSelectList = new List<bool>();
    private UiMapBoxData[] mDataList = new UiMapBoxData[0];

    public virtual void SetupList(UiMapBoxData[] dataList)
    {
        ClearChild();
        mBoxList.Clear();
        mSelectList.Clear();
        mDataList = dataList;
        int x = 0;
        for (int i = 0; i < dataList.Length; ++i)
        {
            UiMapBox box = new UiMapBox(mMapBox);
            AddChild(box);
            box.SetPos(x, 0);
            box.Setup(dataList[i]);
            mBoxList.Add(box);
            mSelectList.Add(false);
            // The tile colours start from nothing, so each is told its state once here.
            box.ChangeSelect(false);
            x += box.GetWidth() + mSpace;
        }
        // The content runs to the last tile's right edge: three 100 px tiles 10 apart give 320.
        _ContentSize.width = dataList.Length > 0 ? x - mSpace : 0;
        _ContentSize.height = GetHeight();
        _ScrollPosition.x = 0;
        _ScrollPosition.y = 0;
    }

    public virtual UiButton GetControlByIndex(int index)
    {
        if (index < 0 || index >= mBoxList.Count)
            return null;
        return mBoxList[index];
    }

    public virtual int GetIndexByButton(UiButton button)
    {
        return mBoxList.IndexOf(button as UiMapBox);
    }

    public virtual UiMapBoxData GetData(int index)
    {
        if (index < 0 || index >= mDataList.Length)
            return null;
        return mDataList[index];
    }

    public virtual void ResetEnable(bool enable)
    {
        for (int i = 0; i < mBoxList.Count; ++i)
            mBoxList[i].Enable(enable);
    }

    /// <summary>
    /// Marks one tile as the selection and brings it into view.
    /// </summary>
    public virtual void SelectIndexButton(int index)
    {
        if (index < 0 || index >= mBoxList.Count)
            return;
        ResetEnable(true);
        mBoxList[index].Enable(false);
        int viewWidth = GetWidth();
        int maxScroll = Math.Max(0, _ContentSize.width - viewWidth);
        _ScrollPosition.x = Math.Min(Math.Max(mBoxList[index].GetX(), 0), maxScroll);
    }

    public override void Tick(float deltaTime)
    {
        // A tile whose enabled state changed fades to its new colour.
        for (int i = 0; i < mBoxList.Count; ++i)
        {
            bool selected = !mBoxList[i].IsEnable();
            if (selected != mSelectList[i])
            {
                mSelectList[i] = selected;
                mBoxList[i].ChangeSelect(selected);
            }
        }
    }

    protected override void DrawContain(UiRenderState renderState)
    {
        for (int i = 0; i < mBoxList.Count; ++i)
        {
            // The tiles learn the scroll position, so their hit rects follow the content.
            mBoxList[i].SetScrollOffset(_ScrollPosition.GetVector());
            mBoxList[i].Render(renderState);
        }
    }

    public override void Main()
    {
    }
}
