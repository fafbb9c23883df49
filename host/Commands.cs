// The host's typed commands: the calls that the engine, its buttons, colliders and animation
// events make on a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Commands
	{
		public static void Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				return;
			}
			Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string word = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? null : line.Substring(space + 1).Trim();
			try {
				if (word == "wait") {
					EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				} else if (word == "look") {
					Look();
				} else if (word == "tap") {
					Tap(arg);
				} else if (word.Contains(".")) {
					Call(word, arg);
					EngineLoop.Frame();
				} else {
					Console.WriteLine("unknown command: " + word);
				}
			} catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) {
					e = e.InnerException;
				}
				Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
			}
		}

		/// <summary>All objects of the loaded scenes, inactive ones and kept ones included.</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			var stack = new Stack<Transform>(EngineLoop.RootObjects().Select(g => g.transform).Reverse());
			while (stack.Count > 0) {
				var t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) {
					stack.Push(t.GetChild(i));
				}
			}
		}

		/// <summary>The scene object of that name (or path end), active ones first.</summary>
		public static GameObject Find(string name)
		{
			var all = AllObjects().Where(g => g.name == name || Path(g).EndsWith("/" + name)).ToList();
			var found = all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
			if (found == null) {
				throw new ArgumentException("no object " + name);
			}
			return found;
		}

		static string Path(GameObject g)
		{
			return g.transform.parent == null ? "/" + g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
		}

		static Type FindType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (var t in SafeTypes(asm)) {
					if ((t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t)) {
						return t;
					}
				}
			}
			throw new ArgumentException("no component type " + name);
		}

		static IEnumerable<Type> SafeTypes(Assembly asm)
		{
			try {
				return asm.GetTypes();
			} catch (ReflectionTypeLoadException e) {
				return e.Types.Where(t => t != null);
			}
		}

		/// <summary>`Type.Method [arg]`: a persistent call on the active component of that type.</summary>
		public static object Call(string target, string arg)
		{
			int dot = target.LastIndexOf('.');
			var type = FindType(target.Substring(0, dot));
			string method = target.Substring(dot + 1);
			var comp = AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type))
				.FirstOrDefault(c => c != null && (!(c is Behaviour) || ((Behaviour)c).enabled));
			if (comp == null) {
				throw new ArgumentException("no active " + type.Name);
			}
			var candidates = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1)).ToList();
			if (candidates.Count == 0) {
				throw new ArgumentException("no method " + target + (arg == null ? "()" : "(arg)"));
			}
			var m0 = candidates.First();
			object[] args = arg == null ? new object[0] : new[] { Convert(arg, m0.GetParameters()[0].ParameterType) };
			var result = m0.Invoke(comp, args);
			if (result is System.Collections.IEnumerator) {
				((MonoBehaviour)comp).StartCoroutine((System.Collections.IEnumerator)result);
			} else if (m0.ReturnType != typeof(void) && result != null && !(result is Coroutine)) {
				Console.WriteLine("= " + result);
			}
			return result;
		}

		static object Convert(string arg, Type type)
		{
			if (type == typeof(string)) return arg;
			if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
			if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
			if (type == typeof(bool)) return bool.Parse(arg);
			if (type.IsEnum) return Enum.Parse(type, arg);
			if (type == typeof(GameObject)) return Find(arg);
			if (typeof(Component).IsAssignableFrom(type)) {
				var c = Find(arg).GetComponent(type);
				if (c == null) throw new ArgumentException(arg + " has no " + type.Name);
				return c;
			}
			throw new ArgumentException("cannot pass " + type.Name);
		}

		/// <summary>`tap NAME`: a touch on the object, through the camera that shows its layer.</summary>
		public static void Tap(string name)
		{
			var obj = Find(name);
			var col = obj.GetComponent<Collider2D>();
			Vector3 world = obj.transform.position;
			if (col is BoxCollider2D) {
				world += (Vector3)((BoxCollider2D)col).offset;
			}
			var cam = Camera.allCameras.FirstOrDefault(c => (c.cullingMask & (1 << obj.layer)) != 0) ?? Camera.main;
			Vector2 screen = cam.WorldToScreenPoint(world);
			Input.SetTouch(screen, TouchPhase.Began);
			EngineLoop.Frame();
			Input.SetTouch(screen, TouchPhase.Ended);
			EngineLoop.Frame();
			Input.ClearTouches();
			EngineLoop.Frame();
		}

		/// <summary>`look`: what the screen shows.</summary>
		public static void Look()
		{
			Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
			foreach (var g in AllObjects().Where(g => g.activeInHierarchy)) {
				foreach (var label in g.GetComponents<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text))) {
					Console.WriteLine("  label " + g.name + ": " + label.text.Replace("\n", " / "));
				}
				foreach (var sprite in g.GetComponents<SpriteRenderer>().Where(s => s.enabled && s.sprite != null)) {
					Console.WriteLine("  sprite " + g.name + ": " + sprite.sprite.name);
				}
				foreach (var sprite in g.GetComponents<UISprite>().Where(s => s.enabled && !string.IsNullOrEmpty(s.spriteName))) {
					Console.WriteLine("  sprite " + g.name + ": " + sprite.spriteName);
				}
			}
		}
	}
}
