using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the pages' show and hide animations (alpha and scale) from HotBloodRacing's Update and
/// tells the page by AnimCallBack, with the animation's name, when one ends. A new animation of
/// the same kind on a page replaces the one playing.
/// </summary>
public class UiPageAnimationManager : Singleton<UiPageAnimationManager>
{
	public const float FADE_TIME = 0.3f;
	public const float POPUP_TIME = 0.2f;
	// The popup overshoots to this scale before it settles.
	public const float POPUP_OVERSHOOT = 1.1f;

	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
	}

	internal enum EAnimKind
	{
		Alpha,
		Scale,
	}

	/// <summary>
	/// One leg of an animation: from one value to another in a time, eased.
	/// </summary>
	private class AnimLeg
	{
		public Vector2 mFrom;
		public Vector2 mTo;
		public float mTime;
		public EaseType mEase;

		public AnimLeg(Vector2 from, Vector2 to, float time, EaseType ease)
		{
			mFrom = from;
			mTo = to;
			mTime = time;
			mEase = ease;
		}
	}

	/// <summary>
	/// A playing animation. With mDependsTime false it runs by the fixed step, whatever time the
	/// game passes (so it plays while the game is paused).
	/// </summary>
	[Serializable]
	public class AnimInfo
	{
		public string mAnimName;
		public bool mDependsTime = true;
		private UiPage mPage;
		private EAnimKind mKind;
		private List<AnimLeg> mLegs = new List<AnimLeg>();
		private float mTimePass;

		internal AnimInfo(UiPage page, string name, EAnimKind kind)
		{
			mPage = page;
			mAnimName = name;
			mKind = kind;
		}

		internal UiPage GetPage()
		{
			return mPage;
		}

		internal EAnimKind GetKind()
		{
			return mKind;
		}

		internal void AddLeg(Vector2 from, Vector2 to, float time, EaseType ease)
		{
			mLegs.Add(new AnimLeg(from, to, time, ease));
		}

		/// <summary>
		/// Moves on and sets the page's value; true once the last leg has ended.
		/// </summary>
		internal bool Update(float deltaTime)
		{
			mTimePass += mDependsTime ? deltaTime : Time.fixedDeltaTime;
			float legStart = 0;
			for (int i = 0; i < mLegs.Count; i++)
			{
				AnimLeg leg = mLegs[i];
				if (mTimePass < legStart + leg.mTime)
				{
					float factor = Ease(leg.mEase, (mTimePass - legStart) / leg.mTime);
					Apply(Vector2.Lerp(leg.mFrom, leg.mTo, factor));
					return false;
				}
				legStart += leg.mTime;
			}
			Apply(mLegs[mLegs.Count - 1].mTo);
			return true;
		}

		private void Apply(Vector2 value)
		{
			if (mKind == EAnimKind.Alpha)
				mPage.SetAlpha(value.x);
			else
				mPage.SetScale(value);
		}
	}

	private List<AnimInfo> mAnimList = new List<AnimInfo>();

	public virtual AnimInfo AnimPageFadeIn(UiPage page, string name, EaseType ease)
	{
		AnimInfo info = NewAnim(page, name, EAnimKind.Alpha);
		info.AddLeg(Vector2.zero, Vector2.one, FADE_TIME, ease);
		page.SetAlpha(0);
		return info;
	}

	public virtual AnimInfo AnimPageFadeOut(UiPage page, string name, EaseType ease)
	{
		AnimInfo info = NewAnim(page, name, EAnimKind.Alpha);
		info.AddLeg(new Vector2(page.GetAlpha(), page.GetAlpha()), Vector2.zero, FADE_TIME, ease);
		return info;
	}

	/// <summary>
	/// The page pops out of its centre: from nothing past its size, then back to it.
	/// </summary>
	public virtual AnimInfo AnimPagePopupOut(UiPage page, string name)
	{
		AnimInfo info = NewAnim(page, name, EAnimKind.Scale);
		info.AddLeg(Vector2.zero, new Vector2(POPUP_OVERSHOOT, POPUP_OVERSHOOT), POPUP_TIME, EaseType.easeOutQuad);
		info.AddLeg(new Vector2(POPUP_OVERSHOOT, POPUP_OVERSHOOT), Vector2.one, POPUP_TIME / 2, EaseType.easeInQuad);
		page.SetScale(Vector2.zero);
		return info;
	}

	/// <summary>
	/// Scales the page in two legs, the sizes given as how many percent smaller than the page
	/// they are: from (width1, height1) to (width2, height2) in time1, then to the page's own
	/// size in time2.
	/// </summary>
	public virtual AnimInfo AnimScalePopup(UiPage page, string name, EaseType ease1, EaseType ease2,
		float width1, float height1, float width2, float height2, float time1, float time2)
	{
		AnimInfo info = NewAnim(page, name, EAnimKind.Scale);
		Vector2 from = new Vector2(1f - width1 / 100f, 1f - height1 / 100f);
		Vector2 middle = new Vector2(1f - width2 / 100f, 1f - height2 / 100f);
		info.AddLeg(from, middle, time1, ease1);
		info.AddLeg(middle, Vector2.one, time2, ease2);
		page.SetScale(from);
		return info;
	}

	private AnimInfo NewAnim(UiPage page, string name, EAnimKind kind)
	{
		mAnimList.RemoveAll(delegate(AnimInfo info) { return info.GetPage() == page && info.GetKind() == kind; });
		AnimInfo anim = new AnimInfo(page, name, kind);
		mAnimList.Add(anim);
		return anim;
	}

	/// <summary>
	/// Ended animations leave the list before their pages hear of it, so a page may start a new
	/// one from AnimCallBack.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		foreach (AnimInfo info in new List<AnimInfo>(mAnimList))
		{
			if (!mAnimList.Contains(info))
				continue;
			if (!info.GetPage())
			{
				mAnimList.Remove(info);
				continue;
			}
			if (info.Update(deltaTime))
			{
				mAnimList.Remove(info);
				info.GetPage().AnimCallBack(info);
			}
		}
	}

	/// <summary>
	/// The scene's pages are about to go: their animations stop.
	/// </summary>
	public virtual void OnBeforeSceneDestroy()
	{
		mAnimList.Clear();
	}

	private static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return -t * (t - 2);
		}
		return t;
	}
}
