// Stand-in for UnityEngine.SceneManagement: scenes are loaded by name through builders that the host registers with
// SceneManager.Register (the stand-in's own member). A load happens at the end of the frame: every object not kept by
// DontDestroyOnLoad is destroyed, the builder creates the new scene's objects, then Awake/OnEnable run on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }
		public string name { get; }
		public GameObject[] GetRootGameObjects()
		{
			string n = name;
			return EngineLoop.RootObjects().Where(g => g.scene.name == n).ToArray();
		}
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string activeName = "";
		static string pending;
		static bool started;

		public static void Register(string sceneName, Action build) => builders[sceneName] = build;

		public static Scene GetActiveScene() => new Scene(activeName);
		public static void LoadScene(string sceneName) => pending = sceneName;
		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			if (!builders.TryGetValue(name, out var build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (!started) { started = true; RunInitializers(); }
			foreach (var go in EngineLoop.RootObjects())
				if (!go.keep) EngineLoop.DestroyNow(go);
			activeName = name;
			Time.timeSinceLevelLoad = 0f;
			EngineLoop.suspend++;
			try { build(); }
			finally { EngineLoop.suspend--; }
			foreach (var go in EngineLoop.RootObjects()) EngineLoop.RefreshTree(go);
		}

		// The game's assemblies: those that use the engine, found from the loaded ones and what they reference.
		static IEnumerable<Assembly> GameAssemblies()
		{
			var engine = typeof(Object).Assembly;
			var seen = new Dictionary<string, Assembly>();
			void Add(Assembly asm)
			{
				if (asm.IsDynamic || seen.ContainsKey(asm.FullName)) return;
				bool uses = asm == engine || asm.GetReferencedAssemblies().Any(n => n.Name == engine.GetName().Name);
				seen[asm.FullName] = uses ? asm : null;
				if (!uses) return;
				foreach (var r in asm.GetReferencedAssemblies())
					try { Add(Assembly.Load(r)); } catch (Exception) { }
			}
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) Add(asm);
			return seen.Values.Where(a => a != null);
		}

		static void RunInitializers()
		{
			foreach (var asm in GameAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in types)
					foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() == null || m.GetParameters().Length != 0) continue;
						try { m.Invoke(null, null); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
					}
			}
		}

		internal static void Reset()
		{
			activeName = "";
			pending = null;
			started = false;
		}
	}
}
