// The two hint panels of a stage scene (UIHint with its video-unlocked tabs, the sliding UIHintButton/UIHintView).
using Xunit;

namespace Game.Tests
{
	public class HintTests
	{
		// From Home (whose start readies the ad SDKs) into Stage01 by the continue dialog's yes.
		static void StageWithVideo()
		{
			HostRun.Start("Home");
			HostRun.Do("wait 4", "Home.OnDialogYes", "wait 8");
		}

		[Fact]
		public void VideoPanelShowsHint1ThenUnlocksHint2AndAnswerByVideo()
		{
			StageWithVideo();
			var open = HostRun.Do("UIHint.Show", "look");
			Assert.Contains("[music] pause semi", open);
			Assert.Contains("(spot 103) show", open);	// the 上レクタングル rectangle
			Assert.Contains("text HintText: ステージ1 ヒント1", open);
			Assert.DoesNotContain("ad 上段バナー", open);

			var ask = HostRun.Do("UIHint.OnTab 1", "look");
			Assert.Contains("text DialogText: 動画を視聴して / ヒント２と答えを見ますか？", ask);
			Assert.Contains("image DialogYes", ask);
			Assert.DoesNotContain("text HintText", ask);	// locked until the video

			var no = HostRun.Do("UIHint.OnMovieNo", "look");
			Assert.Contains("text HintText: ステージ1 ヒント1", no);
			Assert.Contains("image HintTab1", no);

			var watched = HostRun.Do("UIHint.OnTab 2", "UIHint.OnMovieYes", "look");
			Assert.Contains("[ad] maio video finish", watched);
			Assert.Contains("text HintText: ステージ1 答え", watched);
			var again = HostRun.Do("UIHint.OnTab 0", "UIHint.OnTab 1", "look");
			Assert.Contains("text HintText: ステージ1 ヒント2", again);
			Assert.DoesNotContain("DialogText", again);

			var close = HostRun.Do("UIHint.Close", "look");
			Assert.Contains("[music] unpause semi", close);
			Assert.Contains("ad 上段バナー", close);
			Assert.Contains("ad 下段バナー", close);
			Assert.DoesNotContain("HintText", close);
		}

		[Fact]
		public void WithoutAReadyVideoTheTabsSayTryLaterAndStayLocked()
		{
			// A launch straight into the stage: no ad SDK was started (the SDK type left at its default).
			typeof(AdInterstitial).GetProperty("MovieType").SetValue(null, default(AdCommon.AdMovieType));
			typeof(AdInterstitial).GetField("ismovie", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
			HostRun.Start("Stage01");
			var s = HostRun.Do("wait 8", "UIHint.Show", "UIHint.OnTab 2", "look");
			Assert.Contains("text DialogText: 時間をしばらくおいて / 再度ご視聴下さい", s);
			Assert.DoesNotContain("image DialogYes", s);
			Assert.DoesNotContain("text HintText", s);
		}

		[Fact]
		public void SliderShowsTheHintPuttingTheDialogueAsideThenTheAnswer()
		{
			HostRun.Start("Stage01");
			Assert.Contains("label LabelNoneChara", HostRun.Do("wait 8", "look"));	// the stage's opening dialogue is up
			var open = HostRun.Do("UIHintButton.OnHintSlider", "look");
			Assert.Contains("label HintViewText: ステージ1 ヒント1", open);
			Assert.DoesNotContain("WindowFrame", open);
			var answer = HostRun.Do("UIHintButton.OnAnswer", "look");
			Assert.Contains("label HintViewText: ステージ1 答え", answer);
			Assert.Contains("label SliderAnswerLabel: 答え", answer);
			var close = HostRun.Do("UIHintButton.OnClose", "look");
			Assert.DoesNotContain("HintViewText", close);
			Assert.Contains("sprite WindowFrame", close);
		}
	}
}
