using System.Linq;
using UnityEngine;
using Xunit;

// A page holding one touch scroll view: 200 x 200 at (100, 100) over content 800 high, with a
// vertical bar 20 wide.
public class UiControlsScrollPage : UiPage
{
	public UiTouchScrollView mView = new UiTouchScrollView();

	public override void CreateChild()
	{
		mView.SetRect(100, 100, 200, 200);
		mView._ContentSize = new UiSize(180, 800);
		mView._ScrollbarVertical.mWidth = 20;
		AddControl(mView);
	}
}

public class UiControlsTests : UiTestBase
{
	static Rect ContentRect()
	{
		return EngineHost.Draws.Single(d => d.Texture == "UiTexture/Map/Afd").Rect;
	}

	[Fact]
	public void DraggingTheBarScrollsTheView()
	{
		UiControlsScrollPage page = new GameObject("UiControlsScrollPage").AddComponent<UiControlsScrollPage>();
		page.Startup();
		page.Show();
		EngineHost.RunFrames(1);
		Assert.Equal(100f, ContentRect().y);

		// The thumb: the view shows a quarter of the content, so it is 50 high at the bar's top.
		EngineHost.Tap(290, 120);
		EngineHost.RunFrames(1);
		// The host has no drags: the finger moves 10 down while still pressed.
		Event.current = new Event { type = EventType.MouseDrag, mousePosition = new Vector2(290, 130) };
		Singleton<UiManager>.Instance().OnGUI();
		EngineHost.RunFrames(2);

		// 10 px of thumb is 40 px of content.
		Assert.Equal(60f, ContentRect().y);
		Assert.Null(Singleton<UiManager>.Instance().GetCaptureCtrl());
	}
}
