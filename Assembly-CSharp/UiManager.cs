using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the pages: loads each once by its type or name (its prefab from Resources/UI/ when there
/// is one, else a new GameObject with the page component), keeps the history of the pages left
/// through ShowNextPage, updates the visible pages and draws them from OnGUI in z-order under the
/// scale from the 1200 x 720 layout to the screen, and turns the GUI's mouse events into the
/// controls' events.
/// </summary>
public class UiManager : Singleton<UiManager>
{
	public const int			DESIGN_WIDTH = 1200;
	public const int			DESIGN_HEIGHT = 720;
	private const string		PAGE_PREFAB_PATH = "UI/";
	private const int			TIPS_CHAR_WIDTH = 12;
	private const int			TIPS_HEIGHT = 32;

	private Dictionary<string, UiPage>	mPageMap = new Dictionary<string, UiPage>();
	// Visible pages in the order they were shown.
	private List<UiPage>		mShowList = new List<UiPage>();
	// Names of the pages left through ShowNextPage, the last one on top.
	private List<string>		mHistory = new List<string>();
	private UiPage				mCurPage;
	private UiControl			mCaptureCtrl;
	private UiControl			mHoverCtrl;
	private UiControl			mPressCtrl;
	private UiTipsInfo			mTipsInfo;
	private Vector2				mMousePos;
	private Texture2D			mBlackTexture;

	public virtual void Initialize()
	{
		mBlackTexture = new Texture2D(1, 1);
		mBlackTexture.name = "Black";
		mBlackTexture.SetPixel(0, 0, Color.black);
		mBlackTexture.Apply();
	}

	public virtual Texture2D GetBlackTexture()
	{
		return mBlackTexture;
	}

	#region Pages
	public virtual UiPage GetUiPage(Type type)
	{
		return GetUiPage(type.Name);
	}

	/// <summary>
	/// The page of that type name, loaded on first use; null when no page class has that name.
	/// </summary>
	public virtual UiPage GetUiPage(string name)
	{
		UiPage page;
		if (mPageMap.TryGetValue(name, out page) && page)
			return page;

		Type type = typeof(UiPage).Assembly.GetType(name);
		if (type == null || !typeof(UiPage).IsAssignableFrom(type))
			return null;

		GameObject pageObj;
		Object prefab = Resources.Load(PAGE_PREFAB_PATH + name);
		if (prefab)
		{
			pageObj = (GameObject)Object.Instantiate(prefab);
		}
		else
		{
			pageObj = new GameObject();
			pageObj.AddComponent(type);
		}
		pageObj.name = name;
		page = (UiPage)pageObj.GetComponent(type);
		mPageMap[name] = page;
		page.Startup();
		return page;
	}

	/// <summary>
	/// Called by UiPage.Show and ShowModal. A page shown while it is the last of the history is
	/// gone back to: it leaves the history and takes the place of the current page. A main page
	/// (UiPageProperty._MainPage) takes the place of the current main page. While there is no
	/// current page (it went with the last scene), a page shown that is not always on top becomes it.
	/// </summary>
	public virtual void OnPageShow(UiPage page)
	{
		mShowList.Remove(page);
		mShowList.Add(page);

		if (mHistory.Count > 0 && mHistory[mHistory.Count - 1] == page.name)
		{
			mHistory.RemoveAt(mHistory.Count - 1);
			SetCurPage(page);
			NotifyHistoryPop();
		}
		else if (page._Property._MainPage)
		{
			if (mCurPage && mCurPage._Property._MainPage)
				SetCurPage(page);
			else
				mCurPage = page;
		}
		else if (!mCurPage && !page._Property._IsAlwaysOnTop)
			mCurPage = page;
	}

	/// <summary>
	/// Called by UiPage.Hide: the page lets go of the mouse, its press and its tips.
	/// </summary>
	public virtual void OnPageHide(UiPage page)
	{
		mShowList.Remove(page);
		if (mCaptureCtrl != null && mCaptureCtrl.GetParentPage() == page)
			ReleaseCaptureCtrl();
		if (mPressCtrl != null && mPressCtrl.GetParentPage() == page)
		{
			mPressCtrl.OnMouseLeave();
			mPressCtrl = null;
		}
		if (mHoverCtrl != null && mHoverCtrl.GetParentPage() == page)
		{
			mHoverCtrl = null;
			HideTips();
		}
	}

	/// <summary>
	/// The page becomes the current one; the current one before it hides.
	/// </summary>
	private void SetCurPage(UiPage page)
	{
		UiPage oldPage = mCurPage;
		mCurPage = page;
		if (oldPage && oldPage != page)
			oldPage.Hide();
	}
	#endregion

	#region History
	/// <summary>
	/// Leaves the page of curPage for the page named next: curPage goes on the history and hides,
	/// and next shows as the current page.
	/// </summary>
	public virtual void ShowNextPage(Type curPage, string next)
	{
		UiPage nextPage = GetUiPage(next);
		UiPage page = GetUiPage(curPage);
		mHistory.Add(curPage.Name);
		NotifyHistoryPush();
		if (page)
			page.Hide();
		mCurPage = nextPage;
		nextPage.Show();
	}

	public virtual void ShowNextPage(Type curPage, Type next)
	{
		ShowNextPage(curPage, next.Name);
	}

	/// <summary>
	/// The page that ShowNextPage would go to from curPage, loaded but not shown.
	/// </summary>
	public virtual UiPage GetNextPage(Type curPage, string next)
	{
		return GetUiPage(next);
	}

	/// <summary>
	/// Goes back: the last page of the history leaves it and shows as the current page.
	/// </summary>
	public virtual void ShowPrePage()
	{
		if (mHistory.Count == 0)
			return;
		UiPage page = GetUiPage(mHistory[mHistory.Count - 1]);
		mHistory.RemoveAt(mHistory.Count - 1);
		NotifyHistoryPop();
		SetCurPage(page);
		page.Show();
	}

	/// <summary>
	/// Goes back as ShowPrePage does, but leaves the page that calls it to hide itself.
	/// </summary>
	public virtual void PopPrePage()
	{
		if (mHistory.Count == 0)
			return;
		UiPage page = GetUiPage(mHistory[mHistory.Count - 1]);
		mHistory.RemoveAt(mHistory.Count - 1);
		NotifyHistoryPop();
		mCurPage = page;
		page.Show();
	}

	/// <summary>
	/// The last page of the history, or null.
	/// </summary>
	public virtual UiPage GetPrePage()
	{
		if (mHistory.Count == 0)
			return null;
		return GetUiPage(mHistory[mHistory.Count - 1]);
	}

	public virtual int GetHistoryCount()
	{
		return mHistory.Count;
	}

	/// <summary>
	/// The name of the current page while it is visible, else null.
	/// </summary>
	public virtual string GetCurrentShowPageName()
	{
		if (mCurPage && mCurPage.IsVisible())
			return mCurPage.name;
		return null;
	}

	private void NotifyHistoryPush()
	{
		foreach (UiPage page in new List<UiPage>(mPageMap.Values))
		{
			if (page)
				page.OnPageHistoryPush();
		}
	}

	private void NotifyHistoryPop()
	{
		foreach (UiPage page in new List<UiPage>(mPageMap.Values))
		{
			if (page)
				page.OnPageHistoryPop();
		}
	}
	#endregion

	#region Update and drawing
	public virtual void Update(float deltaTime)
	{
		foreach (UiPage page in new List<UiPage>(mShowList))
		{
			if (page && page.IsVisible())
				page.DoUpdate(deltaTime);
		}
	}

	/// <summary>
	/// The visible pages from the bottom up: modal pages above the others, then pages always on
	/// top, then by z-order, then in the order they were shown.
	/// </summary>
	private List<UiPage> GetDrawList()
	{
		List<UiPage> drawList = new List<UiPage>();
		foreach (UiPage page in mShowList)
		{
			if (page)
				drawList.Add(page);
		}
		List<UiPage> showOrder = new List<UiPage>(drawList);
		drawList.Sort(delegate(UiPage a, UiPage b)
		{
			int cmp = a.IsModal().CompareTo(b.IsModal());
			if (cmp == 0)
				cmp = a._Property._IsAlwaysOnTop.CompareTo(b._Property._IsAlwaysOnTop);
			if (cmp == 0)
				cmp = a.GetZOrder().CompareTo(b.GetZOrder());
			if (cmp == 0)
				cmp = showOrder.IndexOf(a).CompareTo(showOrder.IndexOf(b));
			return cmp;
		});
		return drawList;
	}

	/// <summary>
	/// Layout and Repaint draw every visible page from the bottom up. A mouse event goes through
	/// the pages from the top down, down to the topmost modal page, so that a control that handles
	/// the mouse in its own drawing sees it first; then, unless a control used it, to the control
	/// under the mouse.
	/// </summary>
	public virtual void OnGUI()
	{
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = GetScaleMatrix();

		Event curEvent = Event.current;
		List<UiPage> drawList = GetDrawList();
		int topModal = -1;
		for (int i = 0; i < drawList.Count; i++)
		{
			if (drawList[i].IsModal())
				topModal = i;
		}

		if (IsMouseEvent(curEvent.type))
		{
			for (int i = drawList.Count - 1; i >= 0 && i >= topModal; i--)
			{
				if (drawList[i].IsVisible())
					drawList[i].Render(new UiRenderState(false));
			}
			if (IsMouseEvent(curEvent.type))
				OnMouseEvent(curEvent, drawList, topModal);
		}
		else
		{
			for (int i = 0; i < drawList.Count; i++)
			{
				if (drawList[i].IsVisible())
					drawList[i].Render(new UiRenderState(i < topModal));
			}
			if (mTipsInfo != null)
				DrawTips();
		}

		GUI.matrix = oldMatrix;
	}

	private static bool IsMouseEvent(EventType type)
	{
		return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.MouseMove;
	}

	/// <summary>
	/// A press goes to the control under the mouse (or the one that holds the mouse), which then
	/// holds the mouse if it captures it; the release goes to the control under the mouse (or the
	/// holder). Moves send enter, leave and move.
	/// </summary>
	private void OnMouseEvent(Event curEvent, List<UiPage> drawList, int topModal)
	{
		Vector2 point = GetScaleMatrixInverse().MultiplyPoint3x4(new Vector3(curEvent.mousePosition.x, curEvent.mousePosition.y, 0f));
		mMousePos = point;
		EUM_MouseButton button = (EUM_MouseButton)curEvent.button;
		UiControl pointCtrl = GetPointTopCtrl(point, drawList, topModal);
		UiControl ctrl = mCaptureCtrl != null ? mCaptureCtrl : pointCtrl;

		switch (curEvent.type)
		{
		case EventType.MouseDown:
			mPressCtrl = ctrl;
			if (ctrl != null && ctrl.IsEnable())
			{
				if (ctrl.IsCaptureMouse())
					SetCaptureCtrl(ctrl);
				ctrl.OnMouseButtonDown(button, point);
				curEvent.Use();
			}
			break;
		case EventType.MouseUp:
			if (ctrl != null && ctrl.IsEnable())
			{
				ctrl.OnMouseButtonUp(button, point);
				curEvent.Use();
			}
			// A press that was let go over another control, or over one that its press disabled,
			// ends as a leave.
			if (mPressCtrl != null && (mPressCtrl != ctrl || !ctrl.IsEnable()))
				mPressCtrl.UiEvent_MouseLeave();
			mPressCtrl = null;
			if (mCaptureCtrl != null && mCaptureCtrl.IsCaptureMouse())
				ReleaseCaptureCtrl();
			break;
		default:
			if (pointCtrl != mHoverCtrl)
			{
				if (mHoverCtrl != null)
					mHoverCtrl.UiEvent_MouseLeave();
				mHoverCtrl = pointCtrl;
				if (mHoverCtrl != null)
					mHoverCtrl.UiEvent_MouseEnter();
			}
			if (ctrl != null)
				ctrl.UiEvent_MouseMove(point);
			break;
		}
	}

	/// <summary>
	/// The topmost control under the point, looking down to the topmost modal page.
	/// </summary>
	private UiControl GetPointTopCtrl(Vector2 point, List<UiPage> drawList, int topModal)
	{
		for (int i = drawList.Count - 1; i >= 0 && i >= topModal; i--)
		{
			if (!drawList[i].IsVisible())
				continue;
			UiControl ctrl = drawList[i].GetPointTopCtrl(point);
			if (ctrl != null)
				return ctrl;
		}
		return null;
	}

	/// <summary>
	/// The 1200 x 720 layout scaled to the screen.
	/// </summary>
	public virtual Matrix4x4 GetScaleMatrix()
	{
		return Matrix4x4.Scale(new Vector3((float)Screen.width / DESIGN_WIDTH, (float)Screen.height / DESIGN_HEIGHT, 1f));
	}

	private static Matrix4x4 GetScaleMatrixInverse()
	{
		return Matrix4x4.Scale(new Vector3((float)DESIGN_WIDTH / Screen.width, (float)DESIGN_HEIGHT / Screen.height, 1f));
	}

	/// <summary>
	/// A screen point as Input gives it (bottom-left origin, pixels) in the 1200 x 720 layout
	/// (top-left origin).
	/// </summary>
	public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
	{
		return GetScaleMatrixInverse().MultiplyPoint3x4(new Vector3(screenPoint.x, Screen.height - screenPoint.y, 0f));
	}
	#endregion

	#region Tips and capture
	public virtual void ShowTips(UiTipsInfo tipsInfo)
	{
		mTipsInfo = tipsInfo;
	}

	public virtual void HideTips()
	{
		mTipsInfo = null;
	}

	/// <summary>
	/// The tip's text in a box below and right of the mouse, kept on the screen.
	/// </summary>
	private void DrawTips()
	{
		Vector2 size = new Vector2(mTipsInfo._Contain.Length * TIPS_CHAR_WIDTH + 16, TIPS_HEIGHT);
		float x = Mathf.Min(mMousePos.x + 16, DESIGN_WIDTH - size.x);
		float y = Mathf.Min(mMousePos.y + 16, DESIGN_HEIGHT - size.y);
		Color oldColor = GUI.contentColor;
		GUI.contentColor = mTipsInfo._ContainColor;
		GUI.Box(new Rect(x, y, size.x, size.y), mTipsInfo._Contain);
		GUI.contentColor = oldColor;
	}

	/// <summary>
	/// Until it is released, the control takes every mouse event, wherever the mouse is.
	/// </summary>
	public virtual void SetCaptureCtrl(UiControl ctrl)
	{
		mCaptureCtrl = ctrl;
	}

	public virtual UiControl GetCaptureCtrl()
	{
		return mCaptureCtrl;
	}

	public virtual void ReleaseCaptureCtrl()
	{
		mCaptureCtrl = null;
	}
	#endregion

	#region Scenes and pause
	/// <summary>
	/// At the start of a scene: the pages of the scenes before it, destroyed with them, are
	/// forgotten; each is loaded again when it is asked for.
	/// </summary>
	public virtual void LoadUiPageOnLoadScene()
	{
		ForgetDestroyedPages();
	}

	/// <summary>
	/// After a scene's objects are gone: its pages are forgotten with the mouse state that pointed
	/// into them. The history stays for the next scene.
	/// </summary>
	public virtual void OnDestroyScene()
	{
		ForgetDestroyedPages();
		mCaptureCtrl = null;
		mHoverCtrl = null;
		mPressCtrl = null;
		mTipsInfo = null;
	}

	private void ForgetDestroyedPages()
	{
		List<string> deadPages = new List<string>();
		foreach (KeyValuePair<string, UiPage> pair in mPageMap)
		{
			if (!pair.Value)
				deadPages.Add(pair.Key);
		}
		foreach (string name in deadPages)
			mPageMap.Remove(name);
		mShowList.RemoveAll(delegate(UiPage page) { return !page; });
	}

	public virtual void OnProcessPause()
	{
		foreach (UiPage page in new List<UiPage>(mPageMap.Values))
		{
			if (page)
				page.OnProcessPause();
		}
	}

	public virtual void OnProcessResume()
	{
		foreach (UiPage page in new List<UiPage>(mPageMap.Values))
		{
			if (page)
				page.OnProcessResume();
		}
	}
	#endregion
}
