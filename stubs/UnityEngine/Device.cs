// Stand-in for Unity's device and player services: Debug (prints to the console), Application, Screen, PlayerPrefs (in memory for the
// process), Handheld, AndroidJavaObject (a settable battery level).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Log("[Warning] " + message);
		public static void LogError(object message) => Log("[Error] " + message);
		public static void LogException(Exception e) => Log("[Exception] " + e);
	}

	public enum SystemLanguage { Japanese }

	public static class Application
	{
		// The game is a Japanese title played on a Japanese device.
		public static SystemLanguage systemLanguage => SystemLanguage.Japanese;
		public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
	}

	public static class Handheld
	{
		// No activity indicator is shown here.
		public static void StopActivityIndicator() { }
	}

	// The Android bridge: the only Java class the game reaches answers the battery level, which the host or a test may set.
	public class AndroidJavaObject : IDisposable
	{
		public static int BatteryLevel { get; set; } = 100;
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName);
		T Answer<T>(string methodName)
		{
			if (methodName.IndexOf("Battery", StringComparison.OrdinalIgnoreCase) >= 0 && typeof(T) == typeof(int)) return (T)(object)BatteryLevel;
			Debug.Log("[Android] " + className + "." + methodName);
			return default;
		}
		public void Dispose() { }
	}
}
