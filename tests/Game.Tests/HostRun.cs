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
