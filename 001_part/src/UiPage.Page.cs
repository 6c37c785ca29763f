using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of every page (Uip*): a MonoBehaviour that UiManager creates, shows in z-order and
/// draws from its OnGUI. A page binds its public controls in CreateChild through AddControl and
/// answers their messages (IUiMsg) and the managers' notices through the virtual hooks below.
/// Its settings classes (UiPageProperty, UiBackgroundSetting) are in UiPage.cs.
/// </summary>
[System.Serializable]
public partial class UiPage : MonoBehaviour, IUiMsg
{
	public int					_PosX;
	public int					_PosY;
	public int					_Width = UiManager.DESIGN_WIDTH;
	public int					_Height = UiManager.DESIGN_HEIGHT;
	/// <summary>
	/// A number the page's prefab gives it for its own use.
	/// </summary>
	public int					mPageTag;
	public UiPageProperty		_Property = new UiPageProperty();
	public UiBackgroundSetting	_BackgroundSetting = new UiBackgroundSetting();

	private List<UiControl>		mControlList = new List<UiControl>();
	private UiPosTransform		mPosTransform = new UiPosTransform();
	private bool				mIsVisible;
	private bool				mIsModal;
	private int					mZOrder;
	private bool				mStarted;

	/// <summary>
	/// Binds the page's controls (CreateChild) and sets it up (Init), once: UiManager calls it as
	/// soon as it has made the page.
	/// </summary>
	public virtual void Startup()
	{
		if (mStarted)
			return;
		mStarted = true;
		CreateChild();
		Init();
	}

	/// <summary>
	/// The engine's start of the page (and UipCountDown's call): the page's setup, if not done.
	/// </summary>
	public virtual void Start()
	{
		Startup();
	}

	/// <summary>
	/// The page becomes the control's parent and message target before the control starts up.
	/// </summary>
	public virtual void AddControl(UiControl ctrl)
	{
		ctrl.SetParent(this);
		ctrl.Startup(this);
		mControlList.Add(ctrl);
	}

	public virtual void AddControl(UiControl[] ctrlList)
	{
		for (int i = 0; i < ctrlList.Length; i++)
			AddControl(ctrlList[i]);
	}

	/// <summary>
	/// The first of the page's own controls (not their children) with that name, or null.
	/// </summary>
	public virtual UiControl GetControl(string name)
	{
		for (int i = 0; i < mControlList.Count; i++)
		{
			if (mControlList[i].GetName() == name)
				return mControlList[i];
		}
		return null;
	}

	public virtual void Show()
	{
		if (mIsVisible)
			return;
		mIsVisible = true;
		Singleton<UiManager>.Instance().OnPageShow(this);
		OnShow();
	}

	public virtual void Hide()
	{
		if (!mIsVisible)
			return;
		mIsVisible = false;
		mIsModal = false;
		Singleton<UiManager>.Instance().OnPageHide(this);
		OnHide();
	}

	/// <summary>
	/// Shows the page above the others; until it closes, only it takes the mouse.
	/// </summary>
	public virtual void ShowModal()
	{
		mIsModal = true;
		if (mIsVisible)
			Singleton<UiManager>.Instance().OnPageShow(this);
		else
			Show();
	}

	public virtual void CloseModal()
	{
		Hide();
	}

	public virtual void SetVisible(bool show)
	{
		if (show)
			Show();
		else
			Hide();
	}

	public virtual bool IsVisible()
	{
		return mIsVisible;
	}

	public virtual bool IsModal()
	{
		return mIsModal;
	}

	public virtual void SetAlpha(float alpha)
	{
		_Property._Alpha = alpha;
	}

	public virtual float GetAlpha()
	{
		return _Property._Alpha;
	}

	/// <summary>
	/// Pages of a higher z-order are drawn above and take the mouse first; among equal ones, the
	/// last shown is on top.
	/// </summary>
	public virtual int GetZOrder()
	{
		return mZOrder;
	}

	public virtual void SetZOrder(int zOrder)
	{
		mZOrder = zOrder;
	}

	public virtual void SetPageTag(int tag)
	{
		mPageTag = tag;
	}

	public virtual UiPosTransform GetPosTransform()
	{
		return mPosTransform;
	}

	public virtual int GetX()
	{
		return _PosX;
	}

	public virtual int GetY()
	{
		return _PosY;
	}

	public virtual int GetWidth()
	{
		return _Width;
	}

	public virtual int GetHeight()
	{
		return _Height;
	}

	public virtual Rect GetRect()
	{
		return new Rect(GetX(), GetY(), GetWidth(), GetHeight());
	}

	/// <summary>
	/// Scales the page (and the mouse tests of its controls) around its centre.
	/// </summary>
	public virtual void SetScale(Vector2 scale)
	{
		mPosTransform.SetScale(scale, new Vector2(GetX() + GetWidth() / 2f, GetY() + GetHeight() / 2f));
	}

	/// <summary>
	/// The topmost visible control under the point (1200 x 720 layout), later controls first.
	/// </summary>
	public virtual UiControl GetPointTopCtrl(Vector2 point)
	{
		for (int i = mControlList.Count - 1; i >= 0; i--)
		{
			UiControl ctrl = mControlList[i].GetPointTopCtrl(point);
			if (ctrl != null)
				return ctrl;
		}
		return null;
	}

	/// <summary>
	/// Run by UiManager.Update while the page is visible.
	/// </summary>
	public virtual void DoUpdate(float deltaTime)
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].DoUpdate(deltaTime);
		Tick(deltaTime);
	}

	/// <summary>
	/// Run by UiManager.OnGUI while the page is visible: the page's scale and alpha, then its
	/// background and controls in a group at the page's rect.
	/// </summary>
	public virtual void Render(UiRenderState renderState)
	{
		Matrix4x4 oldMatrix = GUI.matrix;
		Color oldColor = GUI.color;
		Vector2 scale = mPosTransform.GetScale();
		if (scale != Vector2.one)
			UiRender.ScaleAroundPivot(scale, mPosTransform.GetPivot());
		Color color = GUI.color;
		color.a = GetAlpha();
		GUI.color = color;

		GUI.BeginGroup(GetRect());
		DrawBackground();
		DrawPage(renderState);
		GUI.EndGroup();

		GUI.color = oldColor;
		GUI.matrix = oldMatrix;
	}

	protected virtual void DrawBackground()
	{
		Rect rect = new Rect(0, 0, GetWidth(), GetHeight());
		if (_BackgroundSetting._BackgroundPrefab)
			_BackgroundSetting._BackgroundPrefab.Draw(rect);
		else if (_BackgroundSetting._BackgroundTexture)
			GUI.DrawTexture(rect, _BackgroundSetting._BackgroundTexture);
	}

	protected virtual void DrawPage(UiRenderState renderState)
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].Render(renderState);
	}

	public virtual void OnProcessPause()
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnProcessPause();
	}

	public virtual void OnProcessResume()
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnProcessResume();
	}

	void OnDestroy()
	{
		for (int i = 0; i < mControlList.Count; i++)
			mControlList[i].OnBeforeDestroy();
		OnPageDestroy();
	}

	#region The page's own hooks
	public virtual void CreateChild()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void OnShow()
	{
	}

	public virtual void OnHide()
	{
	}

	protected virtual void Tick(float deltaTime)
	{
	}

	protected virtual void OnPageDestroy()
	{
	}

	/// <summary>
	/// An animation of UiPageAnimationManager on this page has ended.
	/// </summary>
	public virtual void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
	}

	/// <summary>
	/// UiManager's page history has grown or shrunk.
	/// </summary>
	public virtual void OnPageHistoryPush()
	{
	}

	public virtual void OnPageHistoryPop()
	{
	}

	public virtual void Main()
	{
	}
	#endregion

	#region The controls' messages (IUiMsg)
	/// <summary>
	/// type is UiButton.ON_UI_BUTTON for a click.
	/// </summary>
	public virtual void OnButtonClick(UiButton button, int type)
	{
	}

	public virtual void OnButtonUp(UiButton button, int type)
	{
	}

	public virtual void OnCheckBoxChanged(UiCheckBox checkbox)
	{
	}

	public virtual void OnTouchCtrlDown(UiControl ctrl)
	{
	}

	public virtual void OnTouchCtrlUp(UiControl ctrl)
	{
	}

	public virtual bool OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo)
	{
		return true;
	}
	#endregion
}
