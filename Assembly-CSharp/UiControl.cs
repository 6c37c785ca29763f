/*
 * Implements a UI control for Unity's immediate-mode GUI. It holds a rectangle relative to its
 * parent, a tree of child controls, and several time-driven animations (two fade styles,
 * auto-rotation, keyframed scale and keyframed move). Setup runs through Startup or AddChild:
 * CreateChild builds the children, the children are started, and then DoInit records the rect,
 * initialises the animations and calls the Init hook. Each frame DoUpdate advances the children,
 * then its own animations, then Tick. Render checks for size changes on Layout events and applies
 * animation values plus the pivot transform on Repaint. Hit testing walks the tree from the last
 * child to the first, and page resizes re-anchor each control by its alignment settings.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiControl : IUiCtrlMsg
{
  [System.Serializable]
  enum EFADE_ANIMATION
  {
    None,
    Fade,
    Flash,
  }

  [System.Serializable]
  private class SaveState
  {
    public Rect _Position;

    public SaveState()
    {
      _Position = new Rect(0, 0, 0, 0);
    }

    public SaveState(SaveState other)
    {
      _Position = other._Position;
    }
  };

  [System.Serializable]
  private class FadeAnimData
  {
    public float mAlpha;
    public float mTime;
  };

  [System.Serializable]
  private class FadeAnimEx
  {
    public bool mPlay;
    public bool mIsLoop;
    /// <summary>
    /// When false, every Update advances by Time.fixedDeltaTime and ignores the delta it is passed.
    /// </summary>
    public bool mDependTime = true;
    public List<FadeAnimData> mList = new List<FadeAnimData>();
    private float mTotalTime;
    private float mCurAlpha;
    private float mTimePass;
    private int mCurrentIndex;

    public FadeAnimEx()
    {
    }

    public FadeAnimEx(FadeAnimEx other)
    {
      mPlay = other.mPlay;
      mIsLoop = other.mIsLoop;
      mDependTime = other.mDependTime;
      // Copies only the list; the FadeAnimData objects are classes, so both tracks refer to the
      // same keyframe instances.
      mList.AddRange(other.mList.ToArray());
      if (mList.Count == 0)
      {
        mCurAlpha = 0;
        mTotalTime = 0;
      }
      else
      {
        mCurAlpha = mList[0].mAlpha;
        mTotalTime = mList[mList.Count - 1].mTime;
      }
    }

    public virtual void Play()
    {
      mPlay = true;
    }

    /// <summary>
    /// Restores the first key's alpha and the track length but leaves mTimePass alone, so Update
    /// zeroes the timer itself right after calling this.
    /// </summary>
    public virtual void Init()
    {
      if (mList.Count == 0)
      {
        mCurAlpha = 0;
        mTotalTime = 0;
      }
      else
      {
        mCurAlpha = mList[0].mAlpha;
        mTotalTime = mList[mList.Count - 1].mTime;
      }
      mCurrentIndex = 0;
    }

    public virtual float GetCurAlpha()
    {
      return mCurAlpha;
    }

    public virtual void Update(float deltaTime)
    {
      if (mPlay == false)
        return;
      if (mList.Count == 0)
        return;
      // The overrun test runs before the delta is added, so the end is only noticed on the call
      // after the timer passed the last key. A non-looping track turns mPlay off, but the rest of
      // this call still evaluates from zero.
      if (mTimePass > mTotalTime)
      {
        if (!mIsLoop)
        {
          mPlay = false;
        }
        // 重置
        Init();
        // 更新计时器
        mTimePass = 0;
      }
      float deltaT = deltaTime;
      if (!mDependTime)
        deltaT = Time.fixedDeltaTime;

      float factor = 0f;
      mTimePass += deltaT;
      // 这儿就不作二分查找了，找起来比较费劲还不如直接顺序查找
      if (mTimePass <= mList[0].mTime)
      {
        mCurAlpha = mList[0].mAlpha;
      }
      else if (mTimePass >= mList[mList.Count - 1].mTime)
      {
        mCurAlpha = mList[mList.Count - 1].mAlpha;
      }
      else
      {
        // Linear scan that starts at the cached segment, because time only grows between resets.
        // Example: keys (0s, 0), (1s, 1), (2s, 0.5) with mTimePass 1.5 match j = 1, so factor =
        // 0.5 / 1 = 0.5 and alpha = Lerp(1, 0.5, 0.5) = 0.75.
        for (int j = mCurrentIndex; j < mList.Count; ++j)
        {
          if (mTimePass >= mList[j].mTime && mTimePass < mList[j + 1].mTime)
          {
            mCurrentIndex = j;
            factor = (mTimePass - mList[j].mTime) / (mList[j + 1].mTime - mList[j].mTime);
            mCurAlpha = Mathf.Lerp(mList[j].mAlpha, mList[j + 1].mAlpha, factor);
          }
        }
      }
    }
  };

  [System.Serializable]
  private class MoveAnimData
  {
    public Vector2 mPosition;
    public float mTime;
  };

  [System.Serializable]
  private class MoveAnim
  {
    public bool mPlay;
    public bool mIsLoop;
    public bool mDependTime = true;
    public List<MoveAnimData> mList = new List<MoveAnimData>();
    private float mTotalTime;
    private Vector2 mCurPos;
    private float mTimePass;
    private int mCurrentIndex;

    public MoveAnim()
    {
    }

    public MoveAnim(MoveAnim other)
    {
      mPlay = other.mPlay;
      mIsLoop = other.mIsLoop;
      mDependTime = other.mDependTime;
      mList.AddRange(other.mList.ToArray());
      if (mList.Count == 0)
      {
        mCurPos = Vector2.one;
        mTotalTime = 0;
      }
      else
      {
        mCurPos = mList[0].mPosition;
        mTotalTime = mList[mList.Count - 1].mTime;
      }
    }

    /// <summary>
    /// Like FadeAnimEx.Init, this leaves mTimePass for Update to zero after the restart.
    /// </summary>
    public virtual void Init()
    {
      if (mList.Count == 0)
      {
        mCurPos = Vector2.one;
        mTotalTime = 0;
      }
      else
      {
        mCurPos = mList[0].mPosition;
        mTotalTime = mList[mList.Count - 1].mTime;
      }
      mCurrentIndex = 0;
    }

    public virtual Vector2 GetCurrentPos()
    {
      return mCurPos;
    }

    public virtual void Update(float deltaTime)
    {
      if (mPlay == false)
        return;
      if (mList.Count == 0)
        return;
      if (mTimePass > mTotalTime)
      {
        if (!mIsLoop)
        {
          mPlay = false;
        }
        // 重置
        Init();
        // 更新计时器
        mTimePass = 0;
      }
      float deltaT = deltaTime;
      if (!mDependTime)
        deltaT = Time.fixedDeltaTime;

      float factor = 0f;
      mTimePass += deltaT;
      // 这儿就不作二分查找了，找起来比较费劲还不如直接顺序查找
      if (mTimePass <= mList[0].mTime)
      {
        mCurPos = mList[0].mPosition;
      }
      else if (mTimePass >= mList[mList.Count - 1].mTime)
      {
        mCurPos = mList[mList.Count - 1].mPosition;
      }
      else
      {
        for (int j = mCurrentIndex; j < mList.Count; ++j)
        {
          if (mTimePass >= mList[j].mTime && mTimePass < mList[j + 1].mTime)
          {
            mCurrentIndex = j;
            factor = (mTimePass - mList[j].mTime) / (mList[j + 1].mTime - mList[j].mTime);
            mCurPos = Vector2.Lerp(mList[j].mPosition, mList[j + 1].mPosition, factor);
          }
        }
      }
    }
  };

  [System.Serializable]
  private class ScaleAnimData
  {
    public Vector2 mScale;
    public float mTime;
  };

  [System.Serializable]
  private class ScaleAnim
  {
    public bool mPlay;
    public bool mIsLoop;
    public bool mDependTime = true;
    public List<ScaleAnimData> mList = new List<ScaleAnimData>();
    private float mTotalTime;
    private Vector2 mCurScale;
    private float mTimePass;
    private int mCurrentIndex;

    public ScaleAnim()
    {
    }

    public ScaleAnim(ScaleAnim other)
    {
      mPlay = other.mPlay;
      mIsLoop = other.mIsLoop;
      mDependTime = other.mDependTime;
      mList.AddRange(other.mList.ToArray());
      if (mList.Count == 0)
      {
        mCurScale = Vector2.one;
        mTotalTime = 0;
      }
      else
      {
        mCurScale = mList[0].mScale;
        mTotalTime = mList[mList.Count - 1].mTime;
      }
    }

    /// <summary>
    /// Called by StopScaleAnim and ResetScaleAnim so the next Play starts at time zero. The zero
    /// scale it leaves is never applied, because Render only copies the scale while mPlay is set.
    /// </summary>
    public virtual void Reset()
    {
      // 重置
      mCurrentIndex = 0;
      mTimePass = 0;
      mCurScale = Vector2.zero;
    }

    public virtual void Init()
    {
      if (mList.Count == 0)
      {
        mCurScale = Vector2.one;
        mTotalTime = 0;
      }
      else
      {
        mCurScale = mList[0].mScale;
        mTotalTime = mList[mList.Count - 1].mTime;
      }
    }

    public virtual Vector2 GetCurrentScale()
    {
      return mCurScale;
    }

    public virtual void Update(float deltaTime)
    {
      if (mPlay == false)
        return;
      if (mList.Count == 0)
        return;
      // Example: with a track length of 2 and mTimePass at 2.1, the timer becomes 0.1 before this
      // call's delta is added, so the loop keeps its phase.
      if (mTimePass > mTotalTime)
      {
        if (!mIsLoop)
        {
          mPlay = false;
        }
        // 重置
        mCurrentIndex = 0;
        // 更新计时器
        mTimePass -= mTotalTime;
      }
      float deltaT = deltaTime;
      if (!mDependTime)
        deltaT = Time.fixedDeltaTime;

      float factor = 0f;
      mTimePass += deltaT;
      // 这儿就不作二分查找了，找起来比较费劲还不如直接顺序查找
      if (mTimePass <= mList[0].mTime)
      {
        mCurScale = mList[0].mScale;
      }
      else if (mTimePass >= mList[mList.Count - 1].mTime)
      {
        mCurScale = mList[mList.Count - 1].mScale;
      }
      else
      {
        for (int j = mCurrentIndex; j < mList.Count; ++j)
        {
          if (mTimePass >= mList[j].mTime && mTimePass < mList[j + 1].mTime)
          {
            mCurrentIndex = j;
            factor = (mTimePass - mList[j].mTime) / (mList[j + 1].mTime - mList[j].mTime);
            mCurScale = Vector2.Lerp(mList[j].mScale, mList[j + 1].mScale, factor);
          }
        }
      }
    }
  };

  [System.Serializable]
  public class AutoRotate
  {
    public float mAnglePerFrame;
    public bool mDependTime = true;
    public bool mPlay;
    private float mTotalAngle;

    public AutoRotate()
    {
    }

    public AutoRotate(AutoRotate other)
    {
      mAnglePerFrame = other.mAnglePerFrame;
      mDependTime = other.mDependTime;
      mPlay = other.mPlay;
    }

    public virtual void Reset()
    {
      mTotalAngle = 0;
    }

    public virtual float GetAngles()
    {
      return mTotalAngle;
    }

    public virtual void Update(float deltaTime)
    {
      float deltaT = deltaTime;
      // With mDependTime off, a zero delta (for example while paused) is replaced by the fixed
      // step, so rotation continues.
      if (!mDependTime && deltaT == 0)
        deltaT = Time.fixedDeltaTime;

      if (mPlay && deltaT > 0)
      {
        mTotalAngle += mAnglePerFrame;
        // Only positive overflow is wrapped: 350 + 15 = 365 becomes 5, while negative totals keep
        // growing downward.
        if (mTotalAngle > 360.0f)
        {
          mTotalAngle %= 360.0f;
        }
      }
    }
  };

  [System.Serializable]
  public class FadeAnimInfo
  {
    public bool mPlay = true;
    public bool mLoop;
    public float mFrom = 1.0f;
    public float mTo = 1.0f;
    public bool mDependTime = true;
    public float mTime = 1.0f;
    //each fade's animation speed Mul.
    public float mSpeedMul = 1.0f;
    [SerializeField] EFADE_ANIMATION mAnimType = EFADE_ANIMATION.None;
    private float mTimePass;
    private float mCurrentValue = 1;
    private float mFromValue;
    private float mTargetValue;

    /// <summary>
    /// Until Init or the copy constructor runs, the current value stays 1 and the target stays 0.
    /// </summary>
    public FadeAnimInfo()
    {
      mFromValue = mFrom;
    }

    public FadeAnimInfo(FadeAnimInfo other)
    {
      mPlay = other.mPlay;
      mLoop = other.mLoop;
      mFrom = other.mFrom;
      mTo = other.mTo;
      mDependTime = other.mDependTime;
      mTime = other.mTime;
      mAnimType = other.mAnimType;
      mSpeedMul = other.mSpeedMul;

      mCurrentValue = mFrom;
      mFromValue = mFrom;
      mTargetValue = mTo;
    }

    public virtual void Init()
    {
      if (EFADE_ANIMATION.None == mAnimType)
        mPlay = false;
      mCurrentValue = mFrom;
      mFromValue = mFrom;
      mTargetValue = mTo;
    }

    public virtual void Stop()
    {
      mPlay = false;
      mCurrentValue = mFrom;
      mFromValue = mFrom;
      mTargetValue = mTo;
      mTimePass = 0;
    }

    public virtual void Play()
    {
      mPlay = true;
    }

    public virtual void Update(float deltaTime)
    {
      if (EFADE_ANIMATION.None == mAnimType)
      {
        mPlay = false;
        return;
      }
      if (!mPlay)
        return;

      float fdeltaTime = deltaTime;
      // A zero delta is replaced by the fixed step only when mDependTime is off; the else branch
      // keeps it at zero.
      if (fdeltaTime == 0)
      {
        if (!mDependTime)
          fdeltaTime = Time.fixedDeltaTime;
        else
          fdeltaTime = deltaTime;
      }

      // The end of a leg is detected before advancing. DoChange swaps the ends and the timer
      // restarts; a non-looping fade stops here and keeps the last computed value.
      if (mTimePass >= mTime)
      {
        DoChange();
        mTimePass = 0;
        if (!mLoop)
        {
          mPlay = false;
          return;
        }
      }

      // mSpeedMul scales elapsed time, so 2 halves each leg's real duration.
      mTimePass += fdeltaTime * mSpeedMul;
      DoAnim();
    }

    public virtual float GetCurAlpha()
    {
      return mCurrentValue;
    }

    private void DoChange()
    {
      // Each swap flips both ends. From 1 and To 0 give a first leg 1→0, then 0→1, then 1→0 again.
      // If mFrom equals mTo the value never changes.
      mFromValue = (mFromValue != mFrom) ? mFrom : mTo;
      mTargetValue = (mTargetValue != mTo) ? mTo : mFrom;
    }

    private void DoAnim()
    {
      switch (mAnimType)
      {
        case EFADE_ANIMATION.Fade:
          // Mathf.Lerp clamps the fraction, so any overshoot past mTime lands exactly on the
          // target.
          mCurrentValue = Mathf.Lerp(mFromValue, mTargetValue, mTimePass / mTime);
          break;
        case EFADE_ANIMATION.Flash:
          // Flash holds the current value for the whole leg and snaps to the target once the
          // scaled time reaches mTime.
          if (mTimePass >= mTime)
          {
            mCurrentValue = mTargetValue;
          }
          break;
      }
    }

  };

  [System.Serializable]
  class PivotRotateAndScale
  {
    public PivotRotateAndScale()
    {
      _AlwaysCenter = true;
      _Pivot = Vector2.zero;
      _Scale = Vector2.one;
      _Angle = 0;
    }

    public PivotRotateAndScale(PivotRotateAndScale other)
    {
      _AlwaysCenter = other._AlwaysCenter;
      _Pivot = other._Pivot;
      _Scale = other._Scale;
      _Angle = other._Angle;
    }

    public bool _AlwaysCenter;
    public Vector2 _Pivot;
    public Vector2 _Scale;
    public float _Angle;
  }
  public string _Name = string.Empty;
  /// <summary>
  /// Position is relative to the parent control, or to the parent page when there is no parent
  /// control (see GetGlobalRect).
  /// </summary>
  public int _PosX;
  public int _PosY;
  public int _Width;
  public int _Height;

  /// <summary>
  /// Offsets added to the scaled global rect in GetMaskRect, so they are in scaled screen units
  /// rather than design units.
  /// </summary>
  public int _MaskOffsetX;
  public int _MaskOffsetY;
  public int _MaskOffsetWidth;
  public int _MaskOffsetHeight;

  /// <summary>
  /// Values other than exactly 1 make Render tint the GUI colors, combined with the page alpha.
  /// </summary>
  public float _Alpha = 1;

  public bool mIsVisible = true;
  public bool mIsEnable = true;
  public UiCtrlProperty _Property = new UiCtrlProperty();
  public UiTipsInfo _TipsInfo = new UiTipsInfo();
  // 淡入淡出动画
  public FadeAnimInfo _FadeAnimInfo = new FadeAnimInfo();
  // 自动旋转
  public AutoRotate _AutoRotate = new AutoRotate();
  // 滚动区域
  public Vector2 _ScrollOffset;

  #region 私有成员
  /// <summary>
  /// Receiver of control notifications such as OnControlShowTips. The two SetParent overloads
  /// decide whether it follows the parent page.
  /// </summary>
  IUiMsg _UiMsg;
  UiPage _parent;
  UiControl _parentCtrl;
  UiPosTransform mPosTransform;
  /// <summary>
  /// List order is draw order, so later children draw on top; hit testing walks the list in
  /// reverse.
  /// </summary>
  protected List<UiControl> _ChildList = new List<UiControl>();
  private int _UserData = -1;

  SaveState _SaveState;

  // 枢纽与缩放
  PivotRotateAndScale _PivotRotateAndScale = new PivotRotateAndScale();
  ScaleAnim _ScaleAnim = new ScaleAnim();
  MoveAnim _MoveAnim = new MoveAnim();
  FadeAnimEx _FadeAnimEx = new FadeAnimEx();

  public UiControl()
  {
    _SaveState = new SaveState();
  }

  /// <summary>
  /// Copies layout, flags, properties and animation settings. Alpha, scroll offset, parent links,
  /// children and the position transform are not copied, so the copy still has to be started or
  /// added as a child.
  /// </summary>
  public UiControl(UiControl other)
  {
    _Name = other._Name;
    _PosX = other._PosX;
    _PosY = other._PosY;
    _Width = other._Width;
    _Height = other._Height;
    _MaskOffsetX = other._MaskOffsetX;
    _MaskOffsetY = other._MaskOffsetY;
    _MaskOffsetWidth = other._MaskOffsetWidth;
    _MaskOffsetHeight = other._MaskOffsetHeight;
    mIsVisible = other.mIsVisible;
    mIsEnable = other.mIsEnable;
    _Property = new UiCtrlProperty(other._Property);
    _TipsInfo = new UiTipsInfo(other._TipsInfo);
    _UserData = other._UserData;
    _PivotRotateAndScale = new PivotRotateAndScale(other._PivotRotateAndScale);
    _FadeAnimInfo = new FadeAnimInfo(other._FadeAnimInfo);
    _AutoRotate = new AutoRotate(other._AutoRotate);
    _ScaleAnim = new ScaleAnim(other._ScaleAnim);
    _MoveAnim = new MoveAnim(other._MoveAnim);
    _FadeAnimEx = new FadeAnimEx(other._FadeAnimEx);
    _SaveState = new SaveState(other._SaveState);
  }

  public virtual void PlayScaleAnim()
  {
    _ScaleAnim.mPlay = true;
  }
  /// <summary>
  /// Stops the scale track and rewinds its timer; the last scale applied to the pivot data stays in
  /// effect.
  /// </summary>
  public virtual void StopScaleAnim()
  {
    _ScaleAnim.mPlay = false;
    _ScaleAnim.Reset();
  }
  public virtual void ResetScaleAnim()
  {
    _ScaleAnim.Reset();
  }
  public virtual void PlayFadeAnim()
  {
    _FadeAnimInfo.Play();
  }
  public virtual void PlayFadeAnimEx()
  {
    _FadeAnimEx.Play();
  }
  public virtual void SetPivotPos(Vector2 pivot)
  {
    if (_PivotRotateAndScale != null)
      _PivotRotateAndScale._Pivot = pivot;
  }
  public virtual void SetPivotRotate(float angle)
  {
    if (_PivotRotateAndScale != null)
      _PivotRotateAndScale._Angle = angle;
  }
  public virtual void SetPivotScale(float x, float y)
  {
    SetPivotScale(new Vector2(x, y));
  }
  public virtual void SetPivotScale(Vector2 scale)
  {
    if (_PivotRotateAndScale != null)
      _PivotRotateAndScale._Scale = scale;
  }
  public virtual void SetScrollOffset(Vector2 offset)
  {
    _ScrollOffset = offset;
  }

  /// <summary>
  /// The parent is set first so that Internal_Startup can take the page and position transform from
  /// it. The child builds its own children and runs DoInit before it joins this list, and adding
  /// the same control twice lists it twice.
  /// </summary>
  public virtual void AddChild(UiControl ctrl)
  {
    ctrl.SetParent(this);
    ctrl.Internal_Startup();
    _ChildList.Add(ctrl);
  }

  public virtual void SetAlpha(float a)
  {
    _Alpha = a;
  }

  /// <summary>
  /// Adds each control in array order through the single-control overload, so later entries draw
  /// above earlier ones.
  /// </summary>
  public virtual void AddChild(UiControl[] ctrlList)
  {
    for (int i = 0; i < ctrlList.Length; i++)
      AddChild(ctrlList[i]);
  }

  public virtual void DeleteChild(UiControl ctrl)
  {
    // A typed local is needed because a bare null would be ambiguous between the UiPage and
    // UiControl overloads. The control overload ignores null except for clearing _parentCtrl, so
    // the page and message receiver stay as they were.
    UiControl nullp = null;
    ctrl.SetParent(nullp);
    _ChildList.Remove(ctrl);
  }

  /// <summary>
  /// Only empties the list; the removed children keep their parent links.
  /// </summary>
  public virtual void ClearChild()
  {
    _ChildList.Clear();
  }

  public virtual void SetName(string name)
  {
    _Name = name;
  }

  public virtual string GetName()
  {
    return _Name;
  }

  public virtual void SetPos(int x, int y)
  {
    SetX(x);
    SetY(y);
  }

  /// <summary>
  /// The casts truncate toward zero, so (10.9, -0.5) becomes (10, 0).
  /// </summary>
  public virtual void SetPos(Vector2 pos)
  {
    SetX((int)pos.x);
    SetY((int)pos.y);
  }

  public virtual void SetPos(UiOffset offset)
  {
    SetX(offset.x);
    SetY(offset.y);
  }

  public virtual Rect GetRect()
  {
    return new Rect(GetX(), GetY(), GetWidth(), GetHeight());
  }

  public virtual UiRect GetUiRect()
  {
    return new UiRect(GetX(), GetY(), GetWidth(), GetHeight());
  }

  /// <summary>
  /// Converts the global rect to screen space through UiManager's scale matrix, then widens or
  /// shifts it by the mask offsets after scaling.
  /// </summary>
  public virtual Rect GetMaskRect()
  {
    Rect rect = GetGlobalRect();
    // 按设计分辨率放缩
    Vector2 pos = Singleton<UiManager>.Instance().GetScaleMatrix().MultiplyPoint3x4(new Vector3(rect.x, rect.y));
    Vector2 size = Singleton<UiManager>.Instance().GetScaleMatrix().MultiplyPoint3x4(new Vector3(rect.width, rect.height));
    rect.x = pos.x;
    rect.y = pos.y;
    rect.width = size.x;
    rect.height = size.y;

    // 遮罩偏移值
    rect.x = rect.x + _MaskOffsetX;
    rect.y = rect.y + _MaskOffsetY;
    rect.width = rect.width + _MaskOffsetWidth;
    rect.height = rect.height + _MaskOffsetHeight;

    return rect;
  }

  /// <summary>
  /// Sums offsets up the control chain. Example: a page at (100, 50), a parent control at (10, 20)
  /// and this control at (5, 5) with size 30×40 give (115, 75, 30, 40). When _parent tests false,
  /// the local rect is returned unchanged.
  /// </summary>
  public virtual Rect GetGlobalRect()
  {
    if (_parentCtrl != null)
    {
      Rect globalParentRect = _parentCtrl.GetGlobalRect();
      // 这里x/y坐标是我们当前坐标加上父亲做标，拼成真实的屏幕坐标
      globalParentRect.x += GetX();
      globalParentRect.y += GetY();
      // width/height则直接用当期控件的
      globalParentRect.width = GetWidth();
      globalParentRect.height = GetHeight();
      return globalParentRect;
    }
    // 父亲不在控件里，就按父亲页面来记算位置
    return _parent ? new Rect(GetX() + _parent.GetX(), GetY() + _parent.GetY(), GetWidth(), GetHeight()) : GetRect();
  }

  /// <summary>
  /// Same scaling as GetMaskRect, without the mask offsets.
  /// </summary>
  public virtual Rect GetRealRect()
  {
    Rect rect = GetGlobalRect();
    // 按设计分辨率放缩
    Vector2 pos = Singleton<UiManager>.Instance().GetScaleMatrix().MultiplyPoint3x4(new Vector3(rect.x, rect.y));
    Vector2 size = Singleton<UiManager>.Instance().GetScaleMatrix().MultiplyPoint3x4(new Vector3(rect.width, rect.height));
    rect.x = pos.x;
    rect.y = pos.y;
    rect.width = size.x;
    rect.height = size.y;
    return rect;
  }

  public virtual void SetRect(int x, int y, int width, int height)
  {
    SetX(x);
    SetY(y);
    SetWidth(width);
    SetHeight(height);
  }

  public virtual void SetRect(Rect rect)
  {
    SetX((int)rect.x);
    SetY((int)rect.y);
    SetWidth((int)rect.width);
    SetHeight((int)rect.height);
  }

  public virtual void SetRect(UiRect rect)
  {
    SetX(rect.x);
    SetY(rect.y);
    SetWidth(rect.width);
    SetHeight(rect.height);
  }

  public virtual void SetX(int x)
  {
    _PosX = x;
  }

  public virtual void SetY(int y)
  {
    _PosY = y;
  }

  public virtual void SetWidth(int width)
  {
    _Width = width;
  }

  public virtual void SetHeight(int height)
  {
    _Height = height;
  }

  public virtual int GetX()
  {
    return _PosX;
  }
  public virtual float GetXF()
  {
    return _PosX;
  }

  public virtual int GetY()
  {
    return _PosY;
  }

  public virtual float GetYF()
  {
    return _PosY;
  }

  public virtual int GetWidth()
  {
    return _Width;
  }

  public virtual float GetWidthF()
  {
    return _Width;
  }

  public virtual int GetActualWidth()
  {
    return mPosTransform.GetWidth(_Width);
  }

  public virtual int GetHeight()
  {
    return _Height;
  }

  public virtual float GetHeightF()
  {
    return _Height;
  }

  public virtual int GetActualHeight()
  {
    return mPosTransform.GetHeight(_Height);
  }

  /// <summary>
  /// The receiver follows the new page only if it pointed at the old page before (including both
  /// being null), so a receiver set through SetMsg survives the change.
  /// </summary>
  public virtual void SetParent(UiPage page)
  {
    bool changed = false;
    if (_UiMsg == _parent)
    {
      changed = true;
    }
    _parent = page;
    if (changed)
      _UiMsg = _parent;
  }

  public virtual UiPage GetParentPage()
  {
    return _parent;
  }

  /// <summary>
  /// A non-null parent control hands over its page, and that page becomes the receiver, replacing
  /// anything set through SetMsg.
  /// </summary>
  public virtual void SetParent(UiControl ctrl)
  {
    _parentCtrl = ctrl;
    if (_parentCtrl != null)
    {
      _parent = _parentCtrl.GetParentPage();
      _UiMsg = _parent;
    }
  }

  public virtual UiControl GetParentCtrl()
  {
    return _parentCtrl;
  }

  public virtual void SetMsg(IUiMsg msg)
  {
    _UiMsg = msg;
  }
  public virtual IUiMsg GetUiMsg()
  {
    return _UiMsg;
  }

  public virtual void SetVisible(bool show)
  {
    if (show)
      Show();
    else
      Hide();
  }

  public virtual void Show()
  {
    mIsVisible = true;
  }

  public virtual void Hide()
  {
    mIsVisible = false;
  }

  public virtual bool IsVisible()
  {
    return mIsVisible;
  }

  /// <summary>
  /// Climbs the control chain; the topmost control defers to its page's visibility, and a control
  /// with neither parent counts as visible.
  /// </summary>
  public virtual bool IsRealVisible()
  {
    if (!IsVisible())
      return false;

    // 父节点隐藏则整个子控件都是不可见的
    if (GetParentCtrl() != null)
    {
      UiControl parentCtrl = GetParentCtrl();
      return parentCtrl.IsRealVisible();
    }

    if (GetParentPage())
    {
      UiPage parent = GetParentPage();
      return parent.IsVisible();
    }

    return true;
  }

  public virtual void Enable(bool enable)
  {
    mIsEnable = enable;
  }

  public virtual bool IsEnable()
  {
    return mIsEnable;
  }

  public virtual UiPosTransform GetPosTransform()
  {
    return mPosTransform;
  }

  public virtual void SetUserData(int data) { _UserData = data; }
  public virtual int GetUserData() { return _UserData; }
  public virtual bool IsPenetrateMouse()
  {
    return _Property._PenetrateMouse;
  }
  public virtual void SetPenetrateMouse(bool val)
  {
    _Property._PenetrateMouse = val;
  }
  public virtual bool IsCaptureMouse()
  {
    return _Property._CaptureMouse;
  }
  public virtual void SetCaptureMouse(bool val)
  {
    _Property._CaptureMouse = val;
  }

  /// <summary>
  /// Requires a non-null page. CreateChild runs first so subclass-built children are also started,
  /// and the children are fully started before this control's DoInit, so Init can rely on them.
  /// </summary>
  public virtual void Startup(UiPage uipage)
  {
    _parent = uipage;
    mPosTransform = _parent.GetPosTransform();
    CreateChild();
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].Startup(uipage);
    }
    DoInit();
  }

  /// <summary>
  /// Used by AddChild after SetParent has filled in _parent. Without a page, mPosTransform keeps
  /// its previous value, and GetActualWidth, GetActualHeight and PointOnThis depend on it.
  /// </summary>
  void Internal_Startup()
  {
    if (_parent)
      mPosTransform = _parent.GetPosTransform();
    CreateChild();
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].Startup(_parent);
    }
    DoInit();
  }

  /// <summary>
  /// The rect snapshot is taken first so that the first layout check does not report a size change
  /// from an empty rect; the subclass Init hook runs last, after the animations are reset.
  /// </summary>
  protected virtual void DoInit()
  {
    _SaveState._Position = GetRect();
    _FadeAnimInfo.Init();
    _ScaleAnim.Init();
    _MoveAnim.Init();
    _FadeAnimEx.Init();
    Init();
  }

  public virtual void DoCheckChangePosition()
  {
    Rect oldPosition = _SaveState._Position;
    Rect currentRect = GetRect();

    // 是否有改变了大小
    bool sizeChange = oldPosition.width != GetWidth() || oldPosition.height != GetHeight();
    if (sizeChange)
    {
      int deltaX = (int)(GetWidth() - oldPosition.width);
      int deltaY = (int)(GetHeight() - oldPosition.height);
      UiSize oldSize = new UiSize((int)(oldPosition.width), (int)(oldPosition.height));
      UiSize deltaSize = new UiSize(deltaX, deltaY);
      UiEvent_OnSizeChanged(deltaSize, oldSize);
    }

    _SaveState._Position = currentRect;
  }

  protected virtual void SaveState_CurPosition()
  {
    _SaveState._Position = GetRect();
  }

  /// <summary>
  /// Layout events check for size changes; Repaint events apply animation values and the pivot
  /// transform. PushState and PopState both run only on Repaint, so they stay paired, and the
  /// children drawn in between inherit this control's rotation and scale.
  /// </summary>
  public virtual void Render(UiRenderState renderState)
  {
    if (!mIsVisible)
      return;

    if (Event.current.type == EventType.Layout)
    {
      DoCheckChangePosition();
    }

    if (Event.current.type == EventType.Repaint)
    {
      // The pivot is computed in global coordinates, while the stored pivot offset is relative to
      // the control's top-left.
      Vector2 pivot = new Vector2(GetGlobalRect().x, GetGlobalRect().y);
      // 总是在中心? 无论如何变化枢纽总是在控件中心
      if (_PivotRotateAndScale._AlwaysCenter)
        _PivotRotateAndScale._Pivot = new Vector2(GetWidthF() / 2.0f, GetHeightF() / 2.0f);
      pivot = pivot + _PivotRotateAndScale._Pivot;
      // 算动画
      if (_AutoRotate.mPlay)
        _PivotRotateAndScale._Angle = _AutoRotate.GetAngles();
      if (_ScaleAnim.mPlay)
        _PivotRotateAndScale._Scale = _ScaleAnim.GetCurrentScale();
      // Applying the move track changes _PosX and _PosY themselves, after the pivot for this frame
      // has already been computed.
      if (_MoveAnim.mPlay)
        SetPos(_MoveAnim.GetCurrentPos());

      #region 设置渲染状态
      // 把这个控件的渲染状态都保存栈上
      UiRender.PushState();
      UiRender.RotateAroundPivot(_PivotRotateAndScale._Angle, pivot);
      UiRender.ScaleAroundPivot(_PivotRotateAndScale._Scale, pivot);
      #endregion 

      // FadeAnimInfo takes priority; the keyframe fade only drives alpha while the simple fade is
      // not playing.
      if (_FadeAnimInfo.mPlay)
        SetAlpha(_FadeAnimInfo.GetCurAlpha());
      else if (_FadeAnimEx.mPlay)
        SetAlpha(_FadeAnimEx.GetCurAlpha());
    }

    BeforeDraw();

    bool bChangedColorInfo = false;
    Color oldColor = Color.white;
    Color oldContentColor = Color.white;
    Color oldBackColor = Color.white;
    // Tinting applies only when _Alpha is not exactly 1, and it replaces the alpha channel instead
    // of multiplying it. Example: _Alpha 0.5 with page alpha 0.8 sets every GUI color's alpha to
    // 0.4. The old colors are restored after Draw so siblings are not affected.
    if (_Alpha != 1)
    {
      float curAlpha = !GetParentPage() ? _Alpha : GetParentPage().GetAlpha() * _Alpha;
      oldColor = GUI.color;
      oldContentColor = GUI.contentColor;
      oldBackColor = GUI.backgroundColor;
      Color color = GUI.color;
      color.a = curAlpha;
      GUI.color = color;
      Color contentColor = GUI.contentColor;
      contentColor.a = curAlpha;
      GUI.contentColor = contentColor;
      Color backColor = GUI.backgroundColor;
      backColor.a = curAlpha;
      GUI.backgroundColor = backColor;
      bChangedColorInfo = true;
    }
    Draw(renderState);
    if (bChangedColorInfo)
    {
      GUI.color = oldColor;
      GUI.contentColor = oldContentColor;
      GUI.backgroundColor = oldBackColor;
    }

    AfterDraw();

    if (Event.current.type == EventType.Repaint)
    {
      // 释放枢纽栈
      UiRender.PopState();
    }
  }

  /// <summary>
  /// The point passes through the page's position transform and is then tested against the unscaled
  /// global rect. Only this control's own visibility is checked, not its ancestors'.
  /// </summary>
  public virtual bool PointOnThis(Vector2 point)
  {
    if (!IsVisible())
      return false;

    if (IsPenetrateMouse())
      return false;

    point = mPosTransform.GetVector2(point);
    return GetGlobalRect().Contains(point) ? true : false;
  }

  /// <summary>
  /// A point must lie inside this control before any child is tried. Children are tried from last
  /// to first, matching draw order, and the deepest hit wins; if no child claims the point, this
  /// control is returned.
  /// </summary>
  public virtual UiControl GetPointTopCtrl(Vector2 point)
  {
    if (PointOnThis(point))
    {
      /// 儿子优先
      if (_ChildList.Count > 0)
      {
        for (int i = _ChildList.Count - 1; i >= 0; i--)
        {
          if (_ChildList[i].IsVisible())
          {
            UiControl ret = _ChildList[i].GetPointTopCtrl(point);
            if (ret != null)
              return ret;
          }
        }
      }

      return this;
    }
    return null;
  }

  public virtual void UiEvent_MouseMove(Vector2 point)
  {
    OnMouseMove(point);
  }

  /// <summary>
  /// Tips appear only if they are enabled and both the OnShowTips override and the message receiver
  /// agree. The receiver is still asked when the override has refused, and OnMouseEnter runs either
  /// way.
  /// </summary>
  public virtual void UiEvent_MouseEnter()
  {
    if (_TipsInfo.IsEnable())
    {
      bool bCanShow = OnShowTips(_TipsInfo);
      if (GetMsg() != null)
        bCanShow &= GetMsg().OnControlShowTips(this, _TipsInfo);

      if (bCanShow)
      {
        Singleton<UiManager>.Instance().ShowTips(_TipsInfo);
      }
    }
    OnMouseEnter();
  }

  /// <summary>
  /// Hides tips through UiManager whether or not this control showed any.
  /// </summary>
  public virtual void UiEvent_MouseLeave()
  {
    Singleton<UiManager>.Instance().HideTips();
    OnMouseLeave();
  }

  /// <summary>
  /// Re-anchors this control by its resolution settings. Example: with a width delta of 201, Right
  /// alignment adds 201 to x, Center adds 100 (integer division), and Full width adds 201 to the
  /// width. Each child then receives the same page delta.
  /// </summary>
  public virtual void UiEvent_OnPageChangedSize(UiSize deltaSize)
  {
    // 左边不动
    // 右边靠齐
    if (_Property._ResolutionSetting._AlignHorizontal == UiCtrlAlign_Horizontal.Right)
      SetX(GetX() + deltaSize.width);
    // 水平居中
    if (_Property._ResolutionSetting._AlignHorizontal == UiCtrlAlign_Horizontal.Center)
      SetX(GetX() + deltaSize.width / 2);

    // 上边不动
    // 底部
    if (_Property._ResolutionSetting._AlignVertical == UiCtrlAlign_Vertical.Bottom)
      SetY(GetY() + deltaSize.height);
    // 垂直居中
    if (_Property._ResolutionSetting._AlignVertical == UiCtrlAlign_Vertical.Center)
      SetY(GetY() + deltaSize.height / 2);

    // 宽度全适配带来的宽度变化
    if (_Property._ResolutionSetting._SizeHorizontal == UiCtrlSize_Horizontal.Full)
      SetWidth(GetWidth() + deltaSize.width);

    // 高度全适配带来的高度变化
    if (_Property._ResolutionSetting._SizeVertical == UiCtrlSize_Vertical.Full)
      SetHeight(GetHeight() + deltaSize.height);

    OnChangeResolution();

    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].UiEvent_OnPageChangedSize(deltaSize);
    }
  }

  /// <summary>
  /// Runs the hook and forwards the same deltas to every child; the children's own saved rects are
  /// not updated here. Always returns true.
  /// </summary>
  public virtual bool UiEvent_OnSizeChanged(UiSize deltaSize, UiSize oldSize)
  {
    OnSizeChanged();
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].UiEvent_OnSizeChanged(deltaSize, oldSize);
    }
    return true;
  }
  #region 虚事件
  public virtual void CreateChild()
  {
  }

  public virtual void Init()
  {
  }

  /// <summary>
  /// The group uses the local rect, so each nested group adds its offset and the children draw in
  /// coordinates relative to this control, matching the sums in GetGlobalRect.
  /// </summary>
  protected virtual void Draw(UiRenderState renderState)
  {
    GUI.BeginGroup(GetRect());
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].Render(renderState);
    }
    GUI.EndGroup();
  }

  protected virtual void BeforeDraw()
  {
  }

  protected virtual void AfterDraw()
  {
  }

  /// <summary>
  /// A hidden control freezes its whole subtree, animations included. Children advance before this
  /// control's animations and its Tick.
  /// </summary>
  public virtual void DoUpdate(float deltaTime)
  {
    if (!IsVisible())
      return;
    
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].DoUpdate(deltaTime); 
    }

    _FadeAnimInfo.Update(deltaTime);
    _AutoRotate.Update(deltaTime);
    _ScaleAnim.Update(deltaTime);
    _MoveAnim.Update(deltaTime);
    _FadeAnimEx.Update(deltaTime);
    Tick(deltaTime);
  }

  public virtual void Tick(float deltaTime)
  {
  }

  public virtual void OnChangeResolution()
  {
  }

  protected virtual void OnSizeChanged()
  {
  }

  protected virtual IUiMsg GetMsg()
  {
    return _UiMsg;
  }

  public virtual void OnMouseMove(Vector2 mousePos)
  {
  }

  public virtual void OnMouseEnter()
  {

  }

  public virtual void OnMouseLeave()
  {

  }

  /// <summary>
  /// The defaults return true for mouse button and tips events; UiEvent_MouseEnter only shows tips
  /// while the tips check returns true.
  /// </summary>
  public virtual bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos) { return true; }
  public virtual bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos) { return true; }
  public virtual bool OnShowTips(UiTipsInfo tipsInfo) { return true; }

  /// <summary>
  /// Pause and resume reach every descendant through the OnChild helpers, unless an override skips
  /// the base call.
  /// </summary>
  public virtual void OnProcessResume()
  {
    OnChildProcessResume();
  }

  public virtual void OnProcessPause()
  {
    OnChildProcessPause();
  }

  public virtual void OnBeforeDestroy()
  {
  }

  protected virtual void OnChildProcessPause()
  {
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].OnProcessPause();
    }
  }

  protected virtual void OnChildProcessResume()
  {
    for (int i = 0; i < _ChildList.Count; ++i)
    {
      _ChildList[i].OnProcessResume();
    }
  }

  public virtual void Main()
  {

  }

  #endregion
  #endregion
}
