// The opening, the ending, the result and the dialogue window, through the host.
using Xunit;
using UnityEngine;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	public class StoryTests
	{
		// The settings that Home loads on the way to these scenes.
		static string LoadSettings()
		{
			// The settings load runs as a coroutine, and a 0.2 second wait lets it proceed. The
			// text from that wait is returned so a caller can add it to its own output.
			CoroutineCommon.Start(LoadXmlUtility.ILoad(true));
			return Do("wait 0.2");
		}

		[Fact]
		public void OpeningShowsItsLinesThenGoesToStage01()
		{
			Start("OP");
			// Just 0.1 seconds in, the semi music has started and the fade cover is still nearly
			// opaque.
			string output = Do("wait 0.1");
			Assert.Contains("[music] semi", output);
			// By 4 seconds the fade has cleared fully.
			Assert.True(CameraFade.Alpha > 0.9f);
			Do("wait 4");
			Assert.Equal(0f, CameraFade.Alpha);
			var lines = new[] { "夏休みの、ある日のこと。", "今日から夏休みだ！", "さあ、出かけよう。" };
			// Each line is checked after a one second wait and then sent on. Only the last send's
			// output is kept, and it must stop the music and move to Stage01.
			foreach (var line in lines) {
				Do("wait 1");
				Assert.Equal(line, Line());
				output = Do("UITextWindow.OnSend");
			}
			Assert.Contains("[music] stop semi", output);
			Assert.Contains("[scene] -> Stage01", output);
		}

		[Fact]
		public void EndingPlaysItsLinesAndSoundsThenOffersTheButtons()
		{
			// Output from the start, the settings load and every send is joined into one string.
			// This lets the order of the sounds be compared afterwards.
			string output = Start("ED") + LoadSettings();
			output += Do("wait 4.3");
			Assert.Contains("[music] semi_end", output);
			foreach (var tag in new[] { "ed1", "ed2", "ed3", "ed4" }) {
				Assert.Equal(tag, Line());
				output += Do("UITextWindow.OnSend", "wait 1.2");
			}
			Assert.True(output.IndexOf("play weed") < output.IndexOf("play result"));
			// ed5 and ed6 move on by themselves.
			Do("wait 0.5");
			Assert.Equal("ed5", Line());
			Do("wait 3");
			Assert.Equal("ed6", Line());
			Assert.DoesNotContain("[anim] GUI: show", output);
			// The buttons' GUI show animation must not appear before ed6, and must appear within
			// the next 7 seconds.
			Assert.Contains("[anim] GUI: show", Do("wait 7"));

			// Review must set レビュー to 1, set the interstitial ad's exclusion, and open the
			// reviewurl value from the settings.
			output = Do("Ending.OnReview");
			Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
			Assert.True(AdInterstitial.IsExclusion);
			Assert.Contains("[OpenURL] " + Act.ActData.GetString("reviewurl"), output);

			output = Do("Ending.OnMail");
			Assert.Contains("[OpenURL] mailto:bugreport@game-support.example?subject=android%201.0.4%20%E3%81%82", output);

			// Home and then Select pressed together must change the scene once only, to Home, the
			// first one pressed.
			output = Do("Ending.OnHome", "Ending.OnSelect", "wait 3");
			Assert.Equal(1, Count(output, "[scene] ->"));
			Assert.Contains("[scene] -> Home", output);
		}

		[Fact]
		public void ResultFadesTheCreditsInAndDecliningBringsTheButtons()
		{
			Start("Result");
			LoadSettings();
			var credit = Find("Credit").GetComponent<UIPanel>();
			Do("wait 1.5");
			// At 1.5 seconds the credits are still invisible, and by 4.5 seconds they are fully
			// shown.
			Assert.Equal(0f, credit.alpha);
			Do("wait 3");
			Assert.Equal(1f, credit.alpha);

			// Declining the review must hide the prompt and bring the button panel to full alpha.
			Do("Result.OnNotReview", "wait 1");
			Assert.False(Find("ReviewPrompt").activeSelf);
			Assert.Equal(1f, Find("GUI").GetComponent<UIPanel>().alpha);

			string output = Do("Result.OnReview", "Result.OnMail");
			Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
			Assert.Contains("[OpenURL] " + Act.ActData.GetString("reviewurl"), output);
			Assert.Contains("mailto:bugreport@game-support.example?subject=android%201.0.4", output);

			// Here Select comes first, so the single scene change must go to Select.
			output = Do("Result.OnSelect", "Result.OnHome", "wait 3");
			Assert.Equal(1, Count(output, "[scene] ->"));
			Assert.Contains("[scene] -> Select", output);
		}

		[Fact]
		public void DialogueTapCompletesTheLineThenMovesOnAndPortraitsFollowTheSwitch()
		{
			Start("OP");
			Do("wait 4.2");
			// Just 4.2 seconds in, the first line is still typing. A send completes it instead of
			// moving on, and the next send moves to the second line.
			Assert.StartsWith("夏休み", Line());
			Assert.NotEqual("夏休みの、ある日のこと。", Line());
			Do("UITextWindow.OnSend", "wait 0.1");
			Assert.Equal("夏休みの、ある日のこと。", Line());
			Do("UITextWindow.OnSend", "wait 1");
			Assert.Equal("今日から夏休みだ！", Line());
			// The speaker's name shows, but with the portrait switch off no portrait is visible.
			Assert.Equal("主人公", Find("Name").GetComponent<UILabel>().text);
			Assert.False(Find("Chara_left").activeSelf);

			// Portraits on (the saved switch): the speaker's portrait and face show, on the portrait label.
			Start("OP", ("ischara", 1));
			// The same sends as above bring up the second line, this time on the portrait label.
			Do("wait 4.2", "UITextWindow.OnSend", "wait 0.1", "UITextWindow.OnSend", "wait 1");
			Assert.Equal("今日から夏休みだ！", Line("LabelChara"));
			Assert.False(Find("LabelNoneChara").activeSelf);
			var img = Find("Chara_left");
			Assert.True(img.activeSelf);
			Assert.Equal("chara_主人公", img.GetComponent<UI2DSprite>().sprite2D.name);
			Assert.Equal("face_主人公_笑顔", img.transform.Find("Face").GetComponent<UI2DSprite>().sprite2D.name);
			Assert.False(Find("Chara_right").activeSelf);
		}

		[Fact]
		public void MenuPortraitSwitchShowsThePortraitAtOnceSavesTheChoiceAndTheNextLineStartsEmpty()
		{
			Start("Stage01");
			Do("wait 5", "UITextWindow.OnSend", "wait 0.5", "tap 麦茶", "wait 1");	// a line with the top bar shown
			Assert.Equal("麦茶ゲット", Line());
			Assert.False(Find("Chara_left").activeSelf);
			// The switch is flipped from the open menu in the middle of a line. The portrait must
			// show at once, and the choice is saved as ischara 1.
			Do("UIToolBar.OnMenu", "UICharaSwitchButton.OnHintSlider");
			Assert.Equal(1, PlayerPrefs.GetInt("ischara"));
			Assert.True(Find("Chara_left").activeSelf);
			Assert.Equal("麦茶ゲット", Line("LabelChara"));
			Do("UITextWindow.SerifLabelChange");	// the label read again in the same mode keeps its line
			Assert.Equal("麦茶ゲット", Line("LabelChara"));
			Do("UICharaSwitchButton.OnHintSlider");
			Assert.Equal(0, PlayerPrefs.GetInt("ischara"));
			Assert.False(Find("Chara_left").activeSelf);
			// A third flip during the line: the next line types from an empty label.
			Do("UICharaSwitchButton.OnHintSlider", "UIMenu.OnBack", "wait 1", "UITextWindow.OnSend", "tap フタ", "UIToolBar.OnUpClose",
				"tap テーブル", "tap 席1", "tap 席2", "tap 席3", "tap 席4", "UIToolBar.OnBgUpClose", "tap 箸", "wait 0.1");
			// The next line is caught 0.1 seconds in with three characters typed. This shows it
			// began from an empty label rather than from the previous line's text.
			Assert.Equal("箸ゲッ", Line("LabelChara"));
		}
	}
}
