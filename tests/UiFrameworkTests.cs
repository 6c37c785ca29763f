using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Drives the UI as HotBloodRacing does: the animations and pages update each frame and the
// manager draws from OnGUI.
public class UiFrameworkHost : MonoBehaviour
{
	void Update()
	{
		Singleton<UiPageAnimationManager>.Instance().Update(Time.deltaTime);
		Singleton<UiManager>.Instance().Update(Time.deltaTime);
		SystemCaller.Instance().Update(Time.deltaTime);
	}

	void OnGUI()
	{
		Singleton<UiManager>.Instance().OnGUI();
	}
}

public class UiFrameworkTests
{
	public UiFrameworkTests()
	{
		EngineHost.Reset();
		ResetSingleton(typeof(Singleton<UiManager>), "mInstance_");
		ResetSingleton(typeof(Singleton<UiPageAnimationManager>), "mInstance_");
		ResetSingleton(typeof(SystemCaller), "mInstance");
		Singleton<UiManager>.Instance().Initialize();
		new GameObject("UiFrameworkHost").AddComponent<UiFrameworkHost>();
	}

	static void ResetSingleton(Type type, string field)
	{
		type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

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
		Assert.Equal(new Rect(400, 380, 400, 40), label.Rect);

		dialog.CloseModal();
		EngineHost.RunFrames(1);
		Assert.False(Drew("Connecting"));
	}

	[Fact]
	public void TapReachesTheButtonUnderItOnly()
	{
		UiManager ui = Singleton<UiManager>.Instance();
		ui.GetUiPage(typeof(UipSystem)).Show();
		ui.ShowNextPage(typeof(UipSystem), "UipHelp");
		UiPage help = ui.GetUiPage(typeof(UipHelp));

		// Beside the back button (40, 620, 160 x 80): nothing happens.
		EngineHost.Tap(300, 660);
		EngineHost.RunFrames(3);
		Assert.True(help.IsVisible());

		// On it: the help page goes back to the page it came from.
		EngineHost.Tap(100, 660);
		EngineHost.RunFrames(3);
		Assert.False(help.IsVisible());
		Assert.True(ui.GetUiPage(typeof(UipSystem)).IsVisible());
		Assert.Equal(0, ui.GetHistoryCount());
	}

	[Fact]
	public void ShowPrePageComesBackToTheFirstPage()
	{
		UiManager ui = Singleton<UiManager>.Instance();
		UiPage system = ui.GetUiPage(typeof(UipSystem));
		system.Show();

		ui.ShowNextPage(typeof(UipSystem), "UipHelp");
		Assert.False(system.IsVisible());
		Assert.Equal("UipHelp", ui.GetCurrentShowPageName());
		Assert.Equal(1, ui.GetHistoryCount());

		ui.ShowPrePage();
		Assert.True(system.IsVisible());
		Assert.False(ui.GetUiPage(typeof(UipHelp)).IsVisible());
		Assert.Equal("UipSystem", ui.GetCurrentShowPageName());
		Assert.Equal(0, ui.GetHistoryCount());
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

	[Fact]
	public void SystemDialogClosesOnOKAndRunsItsCallback()
	{
		object okWith = null;
		CallSysDialog call = new CallSysDialog();
		call.mTitle = "Quit";
		call.mText = "Leave the race?";
		call.mOKText = "Yes";
		call.mCancelText = "No";
		call.mObject = 7;
		call.mOKCallBack = delegate(object obj) { okWith = obj; return true; };
		SystemCaller.Instance().CreateSysDialog(call);
		EngineHost.RunFrames(1);
		Assert.True(Drew("Leave the race?"));
		Assert.True(Drew("No"));

		// A tap on the dimmed screen outside the box does nothing.
		EngineHost.Tap(100, 100);
		EngineHost.RunFrames(3);
		Assert.True(Drew("Leave the race?"));

		EngineHost.Tap(470, 455);
		EngineHost.RunFrames(3);
		Assert.Equal(7, okWith);
		Assert.False(Drew("Leave the race?"));
	}

	[Fact]
	public void LoadingBlockTakesTheTapsUntilItCloses()
	{
		UiPage help = Singleton<UiManager>.Instance().GetUiPage(typeof(UipHelp));
		help.Show();
		SystemCaller.Instance().CreateLoadingDialog();

		EngineHost.Tap(100, 660);
		EngineHost.RunFrames(3);
		Assert.True(help.IsVisible());

		SystemCaller.Instance().CancelLoadingDialog();
		EngineHost.RunFrames(30);
		EngineHost.Tap(100, 660);
		EngineHost.RunFrames(3);
		Assert.False(help.IsVisible());
	}
}
