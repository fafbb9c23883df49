// The ads, driven by the served settings file through the ad SDK stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using Ad.Extension;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Every test here changes a few keys of the served settings file, launches a scene through
	/// HostRun, and then checks either the lines the ad code printed or the network types that
	/// AdManager picked for its three slots.
	/// </summary>
	public class AdTests
	{
		/// <summary>
		/// The file sits under the test output directory and is rewritten in place. The tests share
		/// it on disk, so they depend on the assembly running tests one after another.
		/// </summary>
		static readonly string SettingsFile = Path.Combine(AppContext.BaseDirectory, "Server", "settings.example", "setting.xml");

		/// <summary>Serves the settings file with these keys changed and loads it as the game does; restores it when disposed.</summary>
		sealed class Settings : IDisposable
		{
			/// <summary>
			/// Field initializers run before the constructor body. So this reads the file before
			/// Load overwrites it, and Dispose can put back exactly the text that was there before.
			/// </summary>
			readonly string original = File.ReadAllText(SettingsFile);

			public Settings(params (string key, string value)[] keys)
			{
				// Each key replaces the text of its <key>…</key> element, as long as that text has
				// no '<'. For example, ("adenable", "adoff") turns <adenable>X</adenable> into
				// <adenable>adoff</adenable>. A key that is not in the file leaves the text
				// unchanged without any error.
				string text = original;
				foreach (var k in keys) {
					text = System.Text.RegularExpressions.Regex.Replace(text, "<" + k.key + ">[^<]*</" + k.key + ">", "<" + k.key + ">" + k.value + "</" + k.key + ">");
				}
				Load(text);
			}

			/// <summary>
			/// This runs at the end of each using block, even when an assert has thrown, so the
			/// next test starts from the unchanged file.
			/// </summary>
			public void Dispose()
			{
				Load(original);
			}

			static void Load(string text)
			{
				// HostRun.Start later clears LoadXmlUtility's loaded flag and loads again, so a
				// scene launched inside the using block reads this written file.
				File.WriteAllText(SettingsFile, text);
				EngineLoop.Reset();
				CoroutineCommon.Start(LoadXmlUtility.ILoad(false));
				// This runs 0.2 s of game time so the loader coroutine can finish before the
				// constructor or Dispose returns.
				EngineLoop.Run(0.2f);
			}
		}

		/// <summary>
		/// The lookup happens on every access, so it always reads the AdManager of the most recent
		/// launch.
		/// </summary>
		static AdManager Ads => Host.Commands.Find("AdManager").GetComponent<AdManager>();

		static string Home()
		{
			// The startup output and the output of 3 s of waiting are returned together, so
			// asserts can check both what Home printed at its start and what it printed after the
			// wait.
			return HostRun.Start("Home") + HostRun.Do("wait 3");
		}

		[Fact]
		public void AdsSetUpAtStart_OffIsNendEverywhere_OnPicksTheNamedNetworks()
		{
			// With adoff, the named networks are ignored and all three slots fall back to Nend.
			using (new Settings(("adenable", "adoff"), ("top_bannermode", "webview"), ("rectanglemode", "zucks"))) {
				string output = Home() + HostRun.Do("Home.OnStageSelect", "wait 2");
				Assert.Contains("IsAd---->False", output);
				Assert.Equal((AdBannerType.Nend, AdBannerType.Nend, AdRectangleType.Nend), (Ads.TopBannerType, Ads.BottomBannerType, Ads.RectangleType));
			}
			// adenable is not set here, so the file's own value applies. The IsAd---->True assert
			// below expects that value to switch ads on.
			using (new Settings(("top_bannermode", "webview"), ("bottom_bannermode", "zucks"), ("rectanglemode", "imobile"))) {
				string output = Home() + HostRun.Do("Home.OnStageSelect", "wait 2");
				Assert.Contains("IsAd---->True", output);
				Assert.Contains("ZucksAdBottomBanner------->Init/1", output);
				Assert.Equal((AdBannerType.WebView, AdBannerType.Zucks, AdRectangleType.Imobile), (Ads.TopBannerType, Ads.BottomBannerType, Ads.RectangleType));
				Assert.NotNull(Host.Commands.Find("webview_bottom00").GetComponent<Ad.WebView.AdWebViewBanner>());
			}
		}

		[Fact]
		public void UnknownOrMiscasedNetworkNamesFallBackToNend()
		{
			// Names are compared exactly. "Admob" and "Zucks" differ only in case from the "admob"
			// and "zucks" accepted elsewhere, and "five" is accepted only as a rectangle mode (see
			// the hint test). So every slot here becomes Nend.
			using (new Settings(("top_bannermode", "five"), ("bottom_bannermode", "Admob"), ("rectanglemode", "Zucks"))) {
				Home();
				Assert.Equal((AdBannerType.Nend, AdBannerType.Nend, AdRectangleType.Nend), (Ads.TopBannerType, Ads.BottomBannerType, Ads.RectangleType));
			}
		}

		[Fact]
		public void HomeBanner_ShowsTheTopBannerOnHomeAndHidesItOnLeaving()
		{
			using (new Settings(("adenable", "adoff"))) {
				// Home again after the launch page (which shows the escape banner).
				Home();
				string look = HostRun.Do("Home.OnActPackageClose", "Home.OnStageSelect", "wait 3", "UIStageSelect.OnHome", "wait 4", "look");
				// The output is cut at the second arrival on Home, so the first launch, which
				// showed the escape banner, is not checked.
				look = look.Substring(look.IndexOf("[scene] -> Home"));
				Assert.DoesNotContain("escape banner", look);
				Assert.Contains("ad 上段バナー: NendAdBanner", look);
				Assert.DoesNotContain("下段バナー", look);
				// Leaving for stage select hides the top banner, which is the Nend banner on spot
				// 101.
				string output = HostRun.Do("Home.OnStageSelect");
				Assert.Contains("[ad] nend banner NendAdTopBanner00 (spot 101) hide", output);
				Assert.DoesNotContain("ad 上段バナー", HostRun.Do("look"));
			}
		}

		[Fact]
		public void BannerHideAndShowByTagReachOnlyThatView_AllPointCreatesBoth()
		{
			using (new Settings(("adenable", "adoff"))) {
				Home();
				// Ads off: NendAdInit creates the banners of both points (BannerPoint.ALL).
				Assert.NotNull(Host.Commands.Find("NendAdTopBanner00"));
				Assert.NotNull(Host.Commands.Find("NendAdBottomBanner00"));
				string look = HostRun.Do("AdManager.BannerShow 下段バナー", "AdManager.BannerHide 上段バナー", "look");
				Assert.Contains("ad 下段バナー: NendAdBanner", look);
				Assert.DoesNotContain("ad 上段バナー", look);
			}
			// The next using block starts from the restored file, with ads on and both slots set
			// to fluct.
			using (new Settings(("adenable", "adon"), ("top_bannermode", "fluct"), ("bottom_bannermode", "fluct"))) {
				Home();
				// Fluct loads a view on its first show, at the point of the slot only.
				string output = HostRun.Do("AdManager.BannerShow 上段バナー", "look");
				Assert.Contains("[ad] gma banner fluct-top-banner-id show", output);
				Assert.Contains("ad 上段バナー: BannerView", output);
				Assert.DoesNotContain("fluct-bottom-banner-id", output);
			}
		}

		[Fact]
		public void BannersHiddenAtAStageClear_ForEveryBannerNetwork()
		{
			// Each network gets its own Settings block, so the file is restored before the next
			// network is written.
			foreach (var network in new[] { "nend", "webview", "imobile", "zucks", "admob", "fluct" }) {
				using (new Settings(("top_bannermode", network), ("bottom_bannermode", network))) {
					// Stage 1 played to its last line (as Stage01Tests plays it).
					HostRun.Start("Stage01");
					HostRun.Do(HostRun.Stage01ToClosingLine);
					string look = HostRun.Do("look");
					Assert.Contains("ad 上段バナー", look);
					Assert.Contains("ad 下段バナー", look);
					look = HostRun.Do("UITextWindow.OnSend", "wait 3", "look");
					// The clear flag proves the send finished the stage, not only that the banners
					// were hidden.
					Assert.Equal(1, PlayerPrefs.GetInt("stage1_clear"));
					Assert.DoesNotContain("ad 上段バナー", look);
					Assert.DoesNotContain("ad 下段バナー", look);
				}
			}
		}

		[Fact]
		public void HintPanelSwapsTheBannersForTheTopRectangleAndBack()
		{
			using (new Settings(("top_bannermode", "imobile"), ("bottom_bannermode", "admob"), ("rectanglemode", "webview"))) {
				HostRun.Start("Stage01");
				string look = HostRun.Do("wait 5", "UI.UIHint.Show", "look");
				Assert.Contains("ad 上レクタングル: AdWebViewBanner", look);
				Assert.DoesNotContain("ad 上段バナー", look);
				Assert.DoesNotContain("ad 下段バナー", look);
				look = HostRun.Do("UI.UIHint.Close", "look");
				Assert.DoesNotContain("ad 上レクタングル", look);
				Assert.Contains("ad 上段バナー: ImobileAdBanner", look);
				Assert.Contains("ad 下段バナー: AdmobBanner", look);
			}
			// The first block has been disposed, so the top and bottom banner modes are back to
			// the file's own values. Only the rectangle is changed here.
			using (new Settings(("rectanglemode", "five"))) {
				string output = HostRun.Start("Stage01") + HostRun.Do("wait 5", "UI.UIHint.Show", "look");
				Assert.Contains("FiveRectan-------------------->Show", output);
				Assert.DoesNotContain("Nend------->Rectangle", output);	// no nend rectangle in its place
				Assert.Contains("FiveRectan-------------------->Hide", HostRun.Do("UI.UIHint.Close"));
			}
		}

		[Fact]
		public void StageSelectInterstitial_ShownAtTheRateWithThePickedNetwork()
		{
			using (new Settings(("stselect_showrate", "100"), ("stageselectfullmode", "zucks"))) {
				string output = Home() + HostRun.Do("Home.OnStageSelect", "wait 2");
				// A rate of 100 means the interstitial shows on this single visit.
				Assert.Contains("[ad] zucks interstitial (frame zucks-interstitial-frame) show", output);
			}
			using (new Settings(("stselect_showrate", "0"), ("stageselectfullmode", "zucks"))) {
				string output = Home() + HostRun.Do("Home.OnStageSelect", "wait 2");
				// Only the output after entering Select is checked. If that scene change was never
				// printed, IndexOf gives -1 and Substring throws, which fails the test.
				Assert.DoesNotContain("interstitial", output.Substring(output.IndexOf("[scene] -> Select")));
			}
		}

		[Fact]
		public void RewardVideo_ReadyFromThePickedNetwork_EventsReachListenersUntilDisposed()
		{
			// Each pair is the moviemode written and the event source expected. adfurikun reports
			// its events as unityads, and none falls back to maio.
			foreach (var (mode, source) in new[] { ("maio", "maio"), ("vungle", "vungle"), ("unityads", "unityads"), ("adfurikun", "unityads"), ("none", "maio") }) {
				using (new Settings(("moviemode", mode))) {
					Home();
					var events = new List<string>();
					AdInterstitial.OnMovieEvent += (name, state, data) => events.Add(name + " " + state);
					Assert.True(AdInterstitial.IsMovie, mode);
					HostRun.Do("AdInterstitial.MovieShow");
					Assert.Contains(source + " FINISH", events);
					// After MovieDispose, a second MovieShow must reach no listener, so the
					// cleared list stays empty.
					HostRun.Do("AdInterstitial.MovieDispose");
					events.Clear();
					HostRun.Do("AdInterstitial.MovieShow");
					Assert.Empty(events);
				}
			}
		}

		[Fact]
		public void PauseAndResumeReachTheVideoSdk()
		{
			// No Settings block is used, so this runs with the file as it is. The expected strings
			// are exactly what Vungle.onPause and Vungle.onResume print.
			Home();
			Assert.Contains("[ad] vungle pause", HostRun.Do("pause true"));
			Assert.Contains("[ad] vungle resume", HostRun.Do("pause false"));
		}
	}
}
