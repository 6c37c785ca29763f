using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class XMLabelTests : UiTestBase, IXMLabelCallback
{
	readonly List<string> mClicks = new List<string>();
	readonly UIXMLabel mLabel;
	public XMLabelTests()
	{
		// The page's prefab puts its label at (100, 100), 300 x 200.
		UipXMLabel page = (UipXMLabel)Singleton<UiManager>.Instance().GetUiPage(typeof(UipXMLabel));
		page.Show();
		mLabel = page.mText;
		mLabel.RegisterCallback(this);
	}

	void IXMLabelCallback.XMLabel_OnTextBtnClick(UIXMLabel label, XMObject_TextBtn textBtn, int fingerIndex)
	{
		mClicks.Add(textBtn.GetText() + "/" + fingerIndex + (label == mLabel ? "" : " from another label"));
	}

	static DrawCall Drawn(string text)
	{
		return EngineHost.Draws.Single(d => d.Kind == "label" && d.Text == text);
	}

	// The stand-in's font: 0.6 x size wide a character, 1.2 x size high; size 0 is 16.
	[Fact]
	public void MarkedUpTextIsLaidOutInLinesAlignedAndDrawn()
	{
		mLabel.SetMultiline(true);
		mLabel.SetTotalAlign(UIXMLabel.ETotalAlign_H.Center, UIXMLabel.ETotalAlign_V.Top);
		mLabel.SetLineAlign(UIXMLabel.ELineAlign.Bottom);
		mLabel.SetText("Hi <TXTS Color=\"255,0,0\" FontSize=\"20\" Underline=\"Yes\"/>red<BR/>" +
			"<IMG Path=\"Icons/coin\" Width=\"24\" Height=\"24\"/><TXTBTN Color=\"0,0,255\">Go</TXTBTN>");
		EngineHost.RunFrames(1);

		// Line 1: "Hi " (28 x 19) and "red" in size 20 (36 x 24), centred in 300: 118 to the right;
		// "Hi " sits on the bottom of the 24 high line. Line 2: the 24 x 24 image and the button
		// "Go" (24 x 24), 126 to the right, below line 1.
		Assert.Equal(new Rect(218, 105, 28, 19), Drawn("Hi ").Rect);
		Assert.Equal(new Rect(246, 100, 36, 24), Drawn("red").Rect);
		// The style span underlines "red" and, still running, the button.
		Assert.Equal(new[] { new Rect(246, 123, 36, 1), new Rect(250, 147, 24, 1) },
			EngineHost.Draws.Where(d => d.Texture == "UIDraw_Line").Select(d => d.Rect));
		Assert.Equal(new Rect(226, 124, 24, 24), EngineHost.Draws.Single(d => d.Texture == "Icons/coin").Rect);
		Assert.Equal(new Rect(250, 124, 24, 24), Drawn("Go").Rect);
	}

	[Fact]
	public void TapOnATextButtonReachesTheLabelsCallback()
	{
		mLabel.SetText("Pay <TXTBTN P_Trfm=\"Move,2,3\">here</TXTBTN>");
		EngineHost.RunFrames(1);
		Rect button = Drawn("here").Rect;
		Assert.Equal(new Rect(138, 100, 38, 19), button);

		// Beside it: nothing.
		EngineHost.Tap(button.x - 10, button.y + 5);
		EngineHost.RunFrames(3);
		Assert.Empty(mClicks);

		// Pressed, it is drawn moved by its press transform; let go, it clicks.
		EngineHost.Tap(button.x + 5, button.y + 5);
		EngineHost.RunFrames(1);
		Assert.Equal(new Rect(140, 103, 38, 19), Drawn("here").Rect);
		EngineHost.RunFrames(2);
		Assert.Equal(new List<string> { "here/0" }, mClicks);
		Assert.Equal(button, Drawn("here").Rect);
	}

	[Fact]
	public void PiecesOfAWrappedTextButtonArePressedTogether()
	{
		mLabel.SetMultiline(true);
		mLabel.SetText("<TXTBTN P_Color=\"255,0,0\" P_Trfm=\"Scale,1,1\">" + new string('x', 40) + "</TXTBTN>");
		EngineHost.RunFrames(1);
		// 31 characters fill 297 of the 300; the other 9 go on the next line.
		DrawCall first = Drawn(new string('x', 31));
		DrawCall second = Drawn(new string('x', 9));
		Assert.Equal(new Rect(100, 119, 86, 19), second.Rect);

		EngineHost.Tap(first.Rect.x + 5, first.Rect.y + 5);
		EngineHost.RunFrames(1);
		Assert.Equal(new Rect(99, 118, 88, 21), Drawn(new string('x', 9)).Rect);
		EngineHost.RunFrames(2);
		Assert.Equal(new List<string> { new string('x', 31) + "/0" }, mClicks);
	}

	[Fact]
	public void EscapesAndAnUnclosedTagStayText()
	{
		// \< and \\ give their character, a lone \ at the end nothing; a tag that is never
		// closed is read again as plain text from its '<'.
		mLabel.SetText("a\\<b\\\\c <TXTBTN>Go\\");
		EngineHost.RunFrames(1);

		Assert.Equal("a<b\\c <TXTBTN>Go", EngineHost.Draws.Single(d => d.Kind == "label").Text);
		EngineHost.Tap(110, 105);
		EngineHost.RunFrames(3);
		Assert.Empty(mClicks);
	}
}
