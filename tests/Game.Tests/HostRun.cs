// Test helper: starts a scene the way the host does and runs the host's typed commands, returning
// what they printed; and the few reads of the scene that the tests share.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public static class HostRun
	{
		/// <summary>A fresh launch (PlayerPrefs given as key=value pairs kept), then the scene's start.</summary>
		public static string Start(string scene, params (string key, int value)[] prefs)
		{
			EngineLoop.Reset();
			// A fresh launch: the settings are loaded from the server again.
			typeof(LoadXmlUtility).GetField("isloaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			foreach (var p in prefs) {
				PlayerPrefs.SetInt(p.key, p.value);
			}
			Host.Scenes.RegisterAll();
			return Capture(() => Host.Program.Start(scene));
		}

		/// <summary>Stage 1 from its start to its closing line (the clear follows the next send).</summary>
		public static readonly string[] Stage01ToClosingLine = {
			"wait 5", "UITextWindow.OnSend", "wait 0.5", "tap 麦茶", "wait 1", "UITextWindow.OnSend", "tap フタ", "UIToolBar.OnUpClose",
			"tap テーブル", "tap 席1", "tap 席2", "tap 席3", "tap 席4", "UIToolBar.OnBgUpClose",
			"tap 箸", "wait 1", "UITextWindow.OnSend", "UIToolBar.OnUpClose", "tap テーブル",
			"tap 席1", "tap 席2", "tap 席3", "tap 席4", "tap 席1", "tap 席3", "tap 席2", "tap 席1",
			"wait 2", "UITextWindow.OnSend", "wait 2", "UITextWindow.OnSend", "wait 1",
			"tap おにぎり", "tap おにぎり", "tap お茶", "tap お茶",
			"tap そうめん", "Stage01.SomenAnimaFinish", "tap そうめん", "Stage01.SomenAnimaFinish", "wait 2", "UITextWindow.OnSend", "wait 2"
		};

		/// <summary>Runs host commands (`wait S`, `Type.Method [arg]`, `tap NAME`, `look`…), several to a string when
		/// separated by ';', with the shorthands send (a tap on the text window, then 0.5 s), close (the close-up's close
		/// button), back (the back button) and "cmd*n" (n times); checks that none failed.</summary>
		public static string Do(params string[] commands)
		{
			var lines = commands.SelectMany(s => s.Split(';')).SelectMany(c => {
				c = c == "send" ? "UITextWindow.OnSend;wait 0.5" : c == "close" ? "UIToolBar.OnUpClose" : c == "back" ? "UIButtonObj.EventExecute" : c;
				int star = c.LastIndexOf('*');
				return star < 0 ? c.Split(';') : Enumerable.Repeat(c.Substring(0, star), int.Parse(c.Substring(star + 1)));
			}).ToArray();
			string output = Capture(() => {
				foreach (var c in lines) {
					Host.Commands.Execute(c);
				}
			});
			Assert.DoesNotContain("error:", output);
			return output;
		}

		public static GameObject Find(string name) => Host.Commands.Find(name);
		public static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();
		/// <summary>The dialogue line on that label.</summary>
		public static string Line(string label = "LabelNoneChara") => Find<UILabel>(label).text;
		/// <summary>Stage n cleared and the next one released.</summary>
		public static bool Cleared(int n) => PlayerPrefs.GetInt("stage" + n + "_clear") == 1 && PlayerPrefs.GetInt("stage" + (n + 1) + "_release") == 1;
		public static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

		static string Capture(Action action)
		{
			var old = Console.Out;
			var writer = new StringWriter();
			Console.SetOut(writer);
			try {
				action();
			} finally {
				Console.SetOut(old);
			}
			return writer.ToString();
		}
	}
}
