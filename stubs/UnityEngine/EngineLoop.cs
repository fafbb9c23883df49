// Stand-in for the Unity player loop (the only non-Unity part of the engine stand-in besides SceneManager.Register): a fixed-step
// frame driving Time, Start, Update, the coroutines, the particle systems, LateUpdate, the deferred destroys and a pending scene load; and Time itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		const float Step = 1f / 30f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int suspend;	// > 0 while a scene builder or Instantiate creates objects: no messages yet
		internal static int frameCount;

		// One frame of 1/30 s.
		public static void Frame()
		{
			frameCount++;
			Time.Advance(Step);
			Input.BeginFrame();
			foreach (var mb in behaviours.ToArray())
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
				{
					mb.started = true;
					if (Send(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
				}
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
			foreach (var co in coroutines.ToArray())
				if (!co.done) co.Step();
			foreach (var ps in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<ParticleSystem>()).ToArray()) ps.Simulate();
			foreach (var mb in behaviours.ToArray())
				if (mb.started && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
			var due = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (var o in due) DestroyNow(o);
			SceneManagement.SceneManager.LoadPending();
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / Step);
			for (int i = 0; i < n; i++) Frame();
		}

		// Destroys every object (kept ones too) and clears coroutines, PlayerPrefs, input and time. For tests.
		public static void Reset()
		{
			suspend = 0;
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			frameCount = 0;
			Time.Reset();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			SceneManagement.SceneManager.Reset();
			AndroidJavaObject.BatteryLevel = 100;
		}

		// Every root GameObject alive: the active scene's and the DontDestroyOnLoad ones, inactive included.
		public static GameObject[] RootObjects() => objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray();

		// Sends OnApplicationPause(paused) to the active behaviours, as the player does when the app goes to the background.
		public static void Pause(bool paused)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.isActiveAndEnabled) Send(mb, "OnApplicationPause", paused);
		}

		// Brings a behaviour's messages in line with its object's state: Awake on first activation, OnEnable/OnDisable on changes.
		internal static void Refresh(MonoBehaviour mb)
		{
			if (suspend > 0 || mb.destroyed) return;
			if (!mb.gameObject.activeInHierarchy)
			{
				if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
				foreach (var co in coroutines.ToArray()) if (co.owner == mb) co.Stop();
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.enabledSelf && !mb.onEnabled) { mb.onEnabled = true; Send(mb, "OnEnable"); }
			else if (!mb.enabledSelf && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
		}

		internal static void RefreshTree(GameObject go)
		{
			if (suspend > 0 || go.destroyed) return;
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
			foreach (var child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				var all = go.GetComponentsInChildren<Component>(true);
				foreach (var c in all)
					if (c is MonoBehaviour mb)
					{
						if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
						foreach (var co in coroutines.ToArray()) if (co.owner == mb) co.Stop();
					}
				foreach (var c in all)
					if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
				go.transform.parent?.children.Remove(go.transform);
				foreach (var c in all)
				{
					c.destroyed = true;
					c.gameObject.destroyed = true;
					if (c is MonoBehaviour mb) behaviours.Remove(mb);
					if (c is Transform) objects.Remove(c.gameObject);
				}
			}
			else if (obj is Component comp && !(obj is Transform))
			{
				if (comp is MonoBehaviour mb)
				{
					if (mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
					foreach (var co in coroutines.ToArray()) if (co.owner == mb) co.Stop();
					if (mb.awoken) Send(mb, "OnDestroy");
					behaviours.Remove(mb);
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else if (!(obj is Transform)) obj.destroyed = true;
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Calls the named message (private ones too, the most derived declaration) if the object's class has it; an exception is logged.
		internal static object Send(Object target, string message, params object[] args)
		{
			var type = target.GetType();
			if (!messages.TryGetValue((type, message), out var m))
			{
				for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length && !x.IsGenericMethodDefinition);
				messages[(type, message)] = m;
			}
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float step)
		{
			deltaTime = step;
			time += step;
			realtimeSinceStartup += step;
			timeSinceLevelLoad += step;
		}
		internal static void Reset() => time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
	}
}
