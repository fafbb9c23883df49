// The title screen (Home) and the stage select (Select, NGUI and uGUI), through the host's scenes and commands.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.HostRun;

namespace Game.Tests
{
	/// <summary>
	/// These tests launch scenes through HostRun and assert on printed lines, saved PlayerPrefs and
	/// the active scene's name.
	/// </summary>
	public class HomeTests
	{
		/// <summary>
		/// The name changes only once a pending load is carried out, so tests read it after a wait.
		/// </summary>
		static string Scene => SceneManager.GetActiveScene().name;

		static void AssertOrder(string text, params string[] parts)
		{
			// Each part is searched for from one character past the previous match, so the parts
			// must appear in the given order. A part that is missing gives -1, which is never
			// greater than the previous position. For example, with "a b a" and parts ("b", "a"),
			// "b" is found at 2 and the search for "a" starts at 3, finding it at 4.
			int at = -1;
			foreach (var p in parts) {
				int next = text.IndexOf(p, at + 1, StringComparison.Ordinal);
				Assert.True(next > at, "expected in order: " + p + "\n" + text);
				at = next;
			}
		}

		[Fact]
		public void LaunchShowsTheOtherAppsPageOnceAndItsCloseBringsTheBannerAndTitle()
		{
			var o = Start("Home") + Do("wait 3", "look");
			AssertOrder(o, "[music] semi", "[webview] load https://other-games.example/", "webview https://other-games.example/");
			Assert.DoesNotContain("[anim] title", o);
			Assert.DoesNotContain("bg_cleared", o);
			o = Do("Home.OnActPackageClose", "look");
			AssertOrder(o, "[audio] play btn_close", "[webview] hide", "[escape banner] show", "[anim] title: show", "ad escape banner");
			// The indented webview entry that the earlier look listed must be gone after the
			// close.
			Assert.DoesNotContain("  webview", o);
		}

		[Fact]
		public void HomeAfterStage8ClearPlaysEndMusicAndShowsClearedBackgrounds()
		{
			var o = Start("Home", ("stage8_clear", 1)) + Do("wait 2", "look");
			Assert.Contains("[music] semi_end", o);
			Assert.Contains("sprite bg_cleared1: home_cleared1", o);
		}

		[Fact]
		public void NewGameRingsTheBellHidesTheBannerAndGoesToOpeningOnce()
		{
			// OnGameStart is pressed twice and then OnStageSelect. The counts below show that only
			// the first press takes effect.
			var o = Start("Home") + Do("wait 2", "Home.OnGameStart", "Home.OnGameStart", "Home.OnStageSelect", "wait 3");
			AssertOrder(o, "[escape banner] hide", "[audio] play bell", "[scene] -> OP");
			Assert.Equal(1, Count(o, "[audio] play bell"));
			Assert.Equal(1, Count(o, "[scene] -> "));
			Assert.Equal("OP", Scene);
		}

		[Fact]
		public void ContinueGoesToStage01()
		{
			var o = Start("Home") + Do("wait 2", "Home.OnContinue", "wait 3");
			AssertOrder(o, "[audio] play btn", "[scene] -> Stage01");
			Assert.Equal("Stage01", Scene);
		}

		[Fact]
		public void ContinueDialogNoSwitchesThePortraitsAndYesKeepsThem()
		{
			Start("Home");
			bool before = UI.CharaSwitch.IsChara;
			var o = Do("wait 2", "Home.OnDialogNo", "wait 3");
			Assert.Contains("[scene] -> Stage01", o);
			// OnDialogNo flips the portrait setting and saves the new value as ischara (1 for on,
			// 0 for off).
			Assert.NotEqual(before, UI.CharaSwitch.IsChara);
			Assert.Equal(UI.CharaSwitch.IsChara ? 1 : 0, PlayerPrefs.GetInt("ischara"));
			Start("Home", ("ischara", 1));
			Do("wait 2", "Home.OnDialogYes", "wait 3");
			Assert.True(UI.CharaSwitch.IsChara);
			Assert.Equal("Stage01", Scene);
		}

		[Fact]
		public void StageSelectShowsLockedReleasedAndClearedLevelsAndLoadsAReleasedOne()
		{
			// Stage 3 is marked cleared but was never released. The level_clear count of 1 shows
			// that only stage 2's flag is drawn.
			var o = Start("Home", ("stage2_release", 1), ("stage2_clear", 1), ("stage3_clear", 1))
				+ Do("wait 2", "Home.OnStageSelect", "wait 3", "look");
			Assert.Equal("Select", Scene);
			// Opening the select screen releases stage 1 by itself, which accounts for the 2
			// unlocked and 6 locked levels out of 8.
			Assert.Equal(1, PlayerPrefs.GetInt("stage1_release"));
			Assert.Equal(8, Count(o, "label number: "));
			Assert.Contains("label selection: 一日目", o);
			Assert.Contains("label selection: 二日目", o);
			Assert.Equal(6, Count(o, "label selection: ？？？？？？"));
			Assert.Equal(6, Count(o, "sprite level_locked"));
			// stage 3's clear flag does not show while it is locked
			Assert.Equal(1, Count(o, "sprite level_clear"));
			o = Do("UIStageLevel#3.OnButtonTap", "UIStageLevel#2.OnButtonTap", "wait 3");
			AssertOrder(o, "not pressable", "[audio] play btn_move", "[scene] -> Stage02");
			Assert.Equal("Stage02", Scene);
		}

		[Fact]
		public void SelectSendsANameThatIsNoStageHomeAndHomeOpensTheFadeBeforeTheBanner()
		{
			Start("Home");
			Do("wait 3", "Home.OnActPackageClose", "Home.OnStageSelect", "wait 3");
			// 9 is not the name of any stage, so the tap loads nothing, and the only scene change
			// is the OnHome one.
			var o = Do("UIStageSelect.OnButtonTap 9", "UIStageSelect.OnHome", "wait 4");
			Assert.Equal(1, Count(o, "[scene] -> "));
			// Back on Home in the same run: no page, the title at once.
			AssertOrder(o, "[scene] -> Home", "[escape banner] show", "[anim] title: show");
			Assert.DoesNotContain("[webview]", o);
			Assert.Equal("Home", Scene);
			Assert.Equal(0f, CameraFade.Alpha);
			Assert.False(CameraFade.IsActive);
		}

		[Fact]
		public void UguiSelectGreysLockedLevelsAndLoadsAReleasedOne()
		{
			// This variable makes the host build the uGUI select. It is cleared in finally so
			// later tests get the default select.
			Environment.SetEnvironmentVariable("HOST_SELECT", "ugui");
			try {
				var o = Start("Select", ("stage2_clear", 1)) + Do("wait 2", "look");
				// Removing \r makes the check work with either line ending. The \n right after
				// "level2" proves that the released level has no "(grey)" suffix.
				Assert.Contains("image level2: level2\n", o.Replace("\r", ""));
				Assert.Contains("image level3: level3 (grey)", o);
				o = Do("UIStageLevelUGUI#3.OnLevel 3", "UIStageLevelUGUI#2.OnLevel 2", "wait 3");
				AssertOrder(o, "not pressable: level3", "[audio] play bell", "[scene] -> Stage02");
			} finally {
				Environment.SetEnvironmentVariable("HOST_SELECT", null);
			}
		}

		[Fact]
		public void OtherGamesOpensTheAddressAndBlocksStartAndStageSelectUntilTheAppComesBack()
		{
			var o = Start("Home") + Do("wait 3", "Home.OnActPackageClose", "Home.OnOtherEscape", "Home.OnGameStart", "Home.OnStageSelect", "wait 2", "pause true");
			Assert.Contains("[OpenURL] https://other-games.example/", o);
			Assert.DoesNotContain("[scene] -> ", o);
			Assert.Equal("Home", Scene);
			// Bringing the app back with pause false lifts the block, and the same OnGameStart now
			// reaches the opening.
			Assert.Contains("[scene] -> OP", Do("pause false", "Home.OnGameStart", "wait 3"));
		}

		[Fact]
		public void BugReportOpensMailtoWithTheEscapedSubject()
		{
			var o = Start("Home") + Do("wait 2", "Home.OnMail");
			// The subject is percent-encoded, so its spaces appear as %20.
			Assert.Contains("[OpenURL] mailto:bugreport@game-support.example?subject=android%201.0.4%20%E3%81%82%E3%81%AE%E5%A4%8F%EF%BC%9A%E4%B8%8D%E5%85%B7%E5%90%88%E5%A0%B1%E5%91%8A", o);
		}
	}
}
