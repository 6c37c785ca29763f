/*
 * Defines the per-frame host that runs the menus, and a base that starts a fresh game with only
 * the UI manager. The tests then check the page framework: a shown page's drawn controls, the
 * history kept by ShowNextPage, a timed toast, hit-testing of dialog buttons, and a loading block
 * that swallows taps. Each test runs frames through EngineHost and reads back recorded draw calls
 * or page visibility.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Runs the menus each frame as HotBloodRacing does: page animations, pages, system dialogs,
// purchases and tasks update, and the pages draw from OnGUI.
public class UiHost : MonoBehaviour
{
	void Update()
	{
		// Every manager gets the same frame delta, with page animations updated before the pages.
		Singleton<UiPageAnimationManager>.Instance().Update(Time.deltaTime);
		Singleton<UiManager>.Instance().Update(Time.deltaTime);
		SystemCaller.Instance().Update(Time.deltaTime);
		PurchaseManager.Instance().Update();
		TaskManager.Instance().Update(Time.deltaTime);
	}

	void OnGUI()
	{
		Singleton<UiManager>.Instance().OnGUI();
	}
}

// A clean game with the UI manager started and run each frame, for the UI tests.
public abstract class UiTestBase : IDisposable
{
	private readonly string mDataPath;

	protected UiTestBase()
	{
		mDataPath = TestGame.Begin();
		Singleton<UiManager>.Instance().Initialize();
		// UiHost is added after the UI manager is initialized, because its Update and OnGUI call
		// into that manager.
		new GameObject("UiHost").AddComponent<UiHost>();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}
}

public class UiFrameworkTests : UiTestBase
{
	static bool Drew(string text)
	{
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	[Fact]
	public void ShownPageDrawsItsControlsAtThePagesRects()
	{
		UipBlockDialog dialog = (UipBlockDialog)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBlockDialog));
		dialog.ShowMsg("Connecting");
		EngineHost.RunFrames(1);

		DrawCall label = EngineHost.Draws.Single(d => d.Text == "Connecting");
		// The label is drawn at the page's fixed rect, 400 by 40 at 400, 380. After CloseModal,
		// one more frame drops it from the draws.
		Assert.Equal(new Rect(400, 380, 400, 40), label.Rect);

		dialog.CloseModal();
		EngineHost.RunFrames(1);
		Assert.False(Drew("Connecting"));
	}

	[Fact]
	public void ShowPrePageComesBackToTheFirstPage()
	{
		UiManager ui = Singleton<UiManager>.Instance();
		UiPage system = ui.GetUiPage(typeof(UipSystem));
		system.Show();

		// ShowNextPage hides the given page, shows the named one and adds one history entry.
		// ShowPrePage removes that entry, shows the first page again and hides the second.
		ui.ShowNextPage(typeof(UipSystem), "UipBlockDialog");
		Assert.False(system.IsVisible());
		Assert.Equal("UipBlockDialog", ui.GetCurrentShowPageName());
		Assert.Equal(1, ui.GetHistoryCount());

		ui.ShowPrePage();
		Assert.True(system.IsVisible());
		Assert.False(ui.GetUiPage(typeof(UipBlockDialog)).IsVisible());
		Assert.Equal("UipSystem", ui.GetCurrentShowPageName());
		Assert.Equal(0, ui.GetHistoryCount());
	}

	[Fact]
	public void ShowingTheLastPageOfTheHistoryGoesBackToIt()
	{
		UiManager ui = Singleton<UiManager>.Instance();
		ui.GetUiPage(typeof(UipSystem)).Show();
		ui.ShowNextPage(typeof(UipSystem), "UipBlockDialog");

		// As the top bar's back button does.
		ui.GetPrePage().Show();
		Assert.False(ui.GetUiPage(typeof(UipBlockDialog)).IsVisible());
		Assert.Equal(0, ui.GetHistoryCount());
		Assert.Equal("UipSystem", ui.GetCurrentShowPageName());
	}

	[Fact]
	public void ToastShowsThenFadesAway()
	{
		SystemCaller.Instance().CreateToast("Saved");
		EngineHost.RunFrames(1);
		Assert.True(Drew("Saved"));

		// Two seconds, then the fade out.
		EngineHost.RunFrames(60 * 2 + 30);
		Assert.False(Drew("Saved"));
		Assert.False(Singleton<UiManager>.Instance().GetUiPage(typeof(UitSysTips)).IsVisible());
	}

	static CallSysDialog QuitDialog(Action<object> onOK)
	{
		CallSysDialog call = new CallSysDialog();
		call.mTitle = "Quit";
		call.mText = "Leave the race?";
		call.mOKText = "Yes";
		call.mCancelText = "No";
		call.mObject = 7;
		// The handler passes the dialog's mObject, 7, on to onOK, so the test sees which tap
		// reached it.
		call.mOKCallBack = delegate(object obj) { onOK(obj); return true; };
		return call;
	}

	[Fact]
	public void TapOnTheDialogsButtonReachesItsHandlerAndATapBesideItDoesNot()
	{
		object okWith = null;
		SystemCaller.Instance().CreateSysDialog(QuitDialog(obj => okWith = obj));
		EngineHost.RunFrames(1);
		Assert.True(Drew("Leave the race?"));
		Assert.True(Drew("No"));

		// Beside the OK button (380, 430, 180 x 50), on the dimmed screen.
		EngineHost.Tap(370, 455);
		EngineHost.RunFrames(3);
		Assert.Null(okWith);
		Assert.True(Drew("Leave the race?"));

		// The point 470, 455 is the OK button's centre, at 380 + 180 / 2 and 430 + 50 / 2. The
		// earlier 370 lay 10 pixels left of its edge.
		EngineHost.Tap(470, 455);
		EngineHost.RunFrames(3);
		Assert.Equal(7, okWith);
		Assert.False(Drew("Leave the race?"));
	}

	[Fact]
	public void LoadingBlockTakesTheTapsUntilItCloses()
	{
		object okWith = null;
		SystemCaller.Instance().CreateSysDialog(QuitDialog(obj => okWith = obj));
		SystemCaller.Instance().CreateLoadingDialog();

		EngineHost.Tap(470, 455);
		EngineHost.RunFrames(3);
		Assert.Null(okWith);

		SystemCaller.Instance().CancelLoadingDialog();
		// Thirty frames pass after the cancel before the same tap reaches the OK button.
		EngineHost.RunFrames(30);
		EngineHost.Tap(470, 455);
		EngineHost.RunFrames(3);
		Assert.Equal(7, okWith);
	}
}
