// Test helper: starts a scene the way the host does and runs the host's typed commands, returning
// what they printed.
using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
	public static class HostRun
	{
		/// <summary>A fresh engine (PlayerPrefs given as key=value pairs kept), then the scene's start.</summary>
		public static string Start(string scene, params (string key, int value)[] prefs)
		{
			EngineLoop.Reset();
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

		/// <summary>Runs host commands (`wait S`, `Type.Method [arg]`, `tap NAME`, `look`).</summary>
		public static string Do(params string[] commands)
		{
			return Capture(() => {
				foreach (var c in commands) {
					Host.Commands.Execute(c);
				}
			});
		}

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
