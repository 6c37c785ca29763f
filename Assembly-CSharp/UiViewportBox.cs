using System;
using UnityEngine;

/// <summary>
/// A window onto a car model: the render texture control mRenderTexture films the craft and this
/// box shows it. Switching cars slides the picture in from the side it came from; a level-up spins
/// the car round once before it settles back.
/// </summary>
[Serializable]
public class UiViewportBox : UiControl
{
    public UiRenderTexture mRenderTexture = new UiRenderTexture();
    public float mMoveTime = 0.3f;
    public float mLevelUpTime = 1f;
    public int mLevelUpTurn = 6;

    private float mMoveTimePass;
    private int mMoveFrom;
    private float mLevelUpTimePass;
    private bool mLevelUp;

    public override void CreateChild()
    {
        AddChild(mRenderTexture);
    }

    public override void Init()
    {
        mRenderTexture.SetRect(0, 0, GetWidth(), GetHeight());
        mMoveTimePass = mMoveTime;
    }

    public virtual void ShowCraft(int id)
    {
        mRenderTexture.ShowCraft(id);
    }

    /// <summary>
    /// Frees the cars shown so far; the view itself stays for the next show.
    /// </summary>
    public virtual void Release()
    {
        mRenderTexture.Release();
    }

    /// <summary>
    /// Frees the cars, the render texture and the scene objects; the page calls it once, when it is
    /// destroyed.
    /// </summary>
    public virtual void Destroy()
    {
        mRenderTexture.Destory();
    }

    /// <summary>
    /// Starts the picture sliding in: from the right when moving to the left (the next car), from
    /// the left otherwise.
    /// </summary>
    public virtual void InitMoveToLeft(bool toLeft)
    {
        mMoveFrom = toLeft ? GetWidth() : -GetWidth();
        mMoveTimePass = 0;
    }

    public virtual void ShowLevelUp()
    {
        mLevelUp = true;
        mLevelUpTimePass = 0;
        mRenderTexture.SetRotate(mLevelUpTurn);
    }

    public override void Tick(float deltaTime)
    {
        if (mMoveTimePass < mMoveTime)
        {
            mMoveTimePass += deltaTime;
            float factor = Mathf.Clamp01(mMoveTimePass / mMoveTime);
            mRenderTexture.SetX((int)Mathf.Lerp(mMoveFrom, 0, factor));
        }
        if (mLevelUp)
        {
            mLevelUpTimePass += deltaTime;
            // After the spin the car turns back to its resting angle.
            if (mLevelUpTimePass >= mLevelUpTime)
            {
                mLevelUp = false;
                mRenderTexture.Reset();
            }
        }
    }

    public override void Main()
    {
    }
}
