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
				} else if (word == "load") {
					// The engine loads a scene by name (a scene reached only through others, such as ED).
					SceneManager.LoadScene(arg);
					EngineLoop.Frame();
				} else if (word == "tap") {
					Tap(arg);
				} else if (word == "mouse") {
					Mouse(arg);
				} else if (word == "pause") {
					// The app goes to the background (true) or comes back (false).
					EngineLoop.Pause(bool.Parse(arg));
					EngineLoop.Frame();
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
			// `Type#N.Method`: the Nth active component of that type (scene order), e.g. one level of a list.
			string typename = target.Substring(0, dot);
			int nth = 1, hash = typename.IndexOf('#');
			if (hash > 0) {
				nth = int.Parse(typename.Substring(hash + 1));
				typename = typename.Substring(0, hash);
			}
			var type = FindType(typename);
			string method = target.Substring(dot + 1);
			var comp = AllObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type))
				.Where(c => c != null && (!(c is Behaviour) || ((Behaviour)c).enabled)).Skip(nth - 1).FirstOrDefault();
			if (comp == null) {
				throw new ArgumentException("no active " + type.Name);
			}
			if (!Pressable(comp.gameObject)) {
				Console.WriteLine("not pressable: " + comp.gameObject.name);
				return null;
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

		// A button takes a press only while its NGUI collider is on, or its uGUI graphic takes raycasts.
		static bool Pressable(GameObject g)
		{
			var ngui = g.GetComponent<UIButton>();
			var graphic = g.GetComponent<UnityEngine.UI.Graphic>();
			return (ngui == null || ngui.isEnabled) && (g.GetComponent<UnityEngine.UI.Button>() == null || graphic == null || graphic.raycastTarget);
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
			// NGUI's UICamera sends OnClick to the tapped collider when its camera draws the UI.
			if (col != null && col.enabled && obj.activeInHierarchy && cam != null && cam.GetComponent<UICamera>() != null) {
				foreach (var mb in obj.GetComponents<MonoBehaviour>()) {
					mb.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(mb, null);
				}
				EngineLoop.Frame();
			}
		}

		/// <summary>`mouse X Y [up]`: the pointer at that screen point, pressed unless `up`; one frame.</summary>
		static void Mouse(string arg)
		{
			var a = arg.Split(' ');
			Input.SetMouse(new Vector3(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture), 0), a.Length < 3 || a[2] != "up");
			EngineLoop.Frame();
		}

		/// <summary>The banners and rectangles that show: AdManager's views by call tag (IsShown of the SDK stand-ins).</summary>
		static void LookAds(AdManager ads)
		{
			foreach (var f in typeof(AdManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)) {
				if (f.GetValue(ads) is System.Collections.IDictionary views) {
					foreach (System.Collections.DictionaryEntry view in views) {
						var shown = view.Value?.GetType().GetProperty("IsShown");
						if (shown != null && (bool)shown.GetValue(view.Value)) {
							Console.WriteLine("  ad " + view.Key + ": " + view.Value.GetType().Name);
						}
					}
				}
			}
		}

		/// <summary>" (alpha A)" for a label faded by its widgets and panels, empty when opaque.</summary>
		static string Fade(GameObject g)
		{
			float alpha = 1f;
			for (var t = g.transform; t != null; t = t.parent) {
				foreach (var rect in t.GetComponents<UIRect>()) {
					alpha *= rect.alpha;
				}
			}
			return alpha < 1f ? " (alpha " + alpha.ToString("0.##", CultureInfo.InvariantCulture) + ")" : "";
		}

		/// <summary>`look`: what the screen shows.</summary>
		public static void Look()
		{
			Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
			foreach (var g in AllObjects().Where(g => g.activeInHierarchy)) {
				foreach (var label in g.GetComponents<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text))) {
					Console.WriteLine("  label " + g.name + ": " + label.text.Replace("\n", " / ") + Fade(g));
				}
				var t = g.transform;	// uGUI: shown unless its canvas is off
				while (t != null && t.GetComponent<Canvas>() == null) t = t.parent;
				if (t == null || t.GetComponent<Canvas>().enabled) {
					foreach (var text in g.GetComponents<TMPro.TMP_Text>().Where(x => x.enabled && !string.IsNullOrEmpty(x.text))) {
						Console.WriteLine("  text " + g.name + ": " + text.text.Replace("\n", " / "));
					}
					foreach (var image in g.GetComponents<UnityEngine.UI.Image>().Where(i => i.enabled && i.sprite != null)) {
						Console.WriteLine("  image " + g.name + ": " + image.sprite.name + (image.color == Color.white ? "" : " (grey)"));
					}
				}
				foreach (var sprite in g.GetComponents<SpriteRenderer>().Where(s => s.enabled && s.sprite != null && s.color.a > 0)) {
					Console.WriteLine("  sprite " + g.name + ": " + sprite.sprite.name);
				}
				foreach (var mesh in g.GetComponents<TextMesh>().Where(m => !string.IsNullOrEmpty(m.text))) {
					Console.WriteLine("  text " + g.name + ": " + mesh.text);
				}
				foreach (var sprite in g.GetComponents<UISprite>().Where(s => s.enabled && !string.IsNullOrEmpty(s.spriteName))) {
					Console.WriteLine("  sprite " + g.name + ": " + sprite.spriteName + Fade(g));
				}
				foreach (var sprite in g.GetComponents<UI2DSprite>().Where(s => s.enabled && s.sprite2D != null)) {
					Console.WriteLine("  sprite " + g.name + ": " + sprite.sprite2D.name + Fade(g));
				}
				foreach (var ads in g.GetComponents<AdManager>()) {
					LookAds(ads);
				}
				foreach (var web in g.GetComponents<UniWebView>().Where(w => w.IsShown)) {
					Console.WriteLine("  webview " + web.Url);
				}
				foreach (var escape in g.GetComponents<AdEscapeBaner>().Where(e => e.IsShow)) {
					Console.WriteLine("  ad escape banner");
				}
			}
		}
	}
}
