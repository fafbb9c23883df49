// The UI parts that several scenes hold as the same prefab: the NGUI root with its UI camera, the
// dialogue window and the tool bar.
using System.Collections.Generic;
using UI;
using UI.TextWindowExtention.Chara;
using UnityEngine;

namespace Host
{
	public static class UIRig
	{
		/// <summary>Speakers of the dialogue data; each has a name plate of its own.</summary>
		static readonly string[] speakers = { "主人公", "商店のおばさん", "空き地少年", "階段少年", "野球少年", "宅配の人", "おばちゃん", "お母さん", "お父さん", "女の子", "少女" };

		/// <summary>An NGUI root on layer UI with its camera (drawing only that layer) and UICamera.</summary>
		public static GameObject Root(string name = "UI Root")
		{
			var root = Build.Obj(name, null, true, "UI");
			var cam = Build.Obj("Camera", root);
			cam.AddComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer("UI");
			cam.AddComponent<UICamera>();
			return cam;
		}

		public static UILabel Label(string name, GameObject parent, string text = "")
		{
			var label = Build.Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		public static T Widget<T>(string name, GameObject parent, bool active = true, string sprite = null) where T : UIBasicSprite
		{
			var w = Build.Obj(name, parent, active).AddComponent<T>();
			if (sprite != null) {
				if (w is UISprite s) s.spriteName = sprite;
				if (w is UI2DSprite s2) s2.sprite2D = Build.Sprite(sprite);
			}
			return w;
		}

		/// <summary>
		/// The dialogue window: body > window (the two labels of UIWindowLabelChange, the send button),
		/// the name plate (label, plate for each mode, a plate per speaker) and the portraits (left, right).
		/// A tap on the send button is the persistent call UITextWindow.OnSend.
		/// </summary>
		public static UITextWindow TextWindow(GameObject parent)
		{
			var go = Build.Obj("TextWindow", parent);
			var body = Build.Obj("Body", go);
			var window = Build.Obj("Window", body);
			// At the bottom of the screen, above the bottom bar, so it covers no scene object in the middle.
			window.transform.localPosition = new Vector3(0, -2.9f, 0);
			Widget<UISprite>("WindowFrame", window, true, "textwindow");
			var labels = new UITextWindowLabel[2];
			string[] names = { "LabelChara", "LabelNoneChara" };
			for (int i = 0; i < 2; i++) {
				var l = Build.Obj(names[i], window);
				labels[i] = Build.Add<UITextWindowLabel>(l, ("body", l), ("label", l.AddComponent<UILabel>()));
			}
			var send = Build.Obj("SendButton", window);
			var coll = send.AddComponent<BoxCollider2D>();
			coll.size = new Vector2(9, 3);

			var plate = Build.Obj("NamePlate", body);
			var plates = new List<UITextWindowNamePlate.PlateObj>();
			foreach (var s in speakers) {
				plates.Add(new UITextWindowNamePlate.PlateObj { tag = s, image = Build.Sprite("plate_" + s) });
			}
			var nameplate = Build.Add<UITextWindowNamePlate>(plate, ("body", plate), ("label", Label("Name", plate)),
				("plate_chara", Widget<UI2DSprite>("PlateChara", plate)), ("plate_nonechara", Widget<UI2DSprite>("PlateNoneChara", plate, false)),
				("plates", plates));

			var charas = new List<CharaSprite>();
			var charaobj = Build.Obj("Chara", body);
			foreach (var point in new[] { "left", "right" }) {
				var img = Widget<UI2DSprite>("Chara_" + point, charaobj, false);
				var c = new CharaSprite();
				Build.Set(c, "point", point);
				Build.Set(c, "img", img);
				Build.Set(c, "face", Widget<UI2DSprite>("Face", img.gameObject, false));
				charas.Add(c);
			}
			var chara = Build.Add<UITextWindowChara>(charaobj, ("charas", charas));

			Build.Add<UIWindowLabelChange>(go, ("label_chara", labels[0]), ("label_nonechara", labels[1]));
			return Build.Add<UITextWindow>(go, ("body", body), ("nameplate", nameplate), ("windowlabel", labels[1]), ("chara", chara),
				("sendbutton", coll), ("normalfont_color", Color.white), ("textasset", ScriptableObject.CreateInstance<EscapeSystem.TextDataAsset>()));
		}

		/// <summary>
		/// The tool bar: top bar (select, menu), bottom bar (arrows, close buttons, back, joystick),
		/// the location label and the item box (slots with their frames).
		/// </summary>
		public static UIToolBar ToolBar(GameObject parent, int itemslots = 8)
		{
			var go = Build.Obj("ToolBar", parent);
			var top = Build.Obj("Topbar", go);
			var topbar = Build.Add<UITopbar>(top);
			Build.Set(topbar, "select.button", Widget<UISprite>("SelectButton", top, true, "btn_select"));
			Build.Set(topbar, "menu.button", Widget<UISprite>("MenuButton", top, true, "btn_menu"));

			var bottom = Build.Obj("Bottombar", go);
			bottom.AddComponent<UIAnchor>();
			var bottombar = Build.Add<UIBottombar>(bottom);
			Build.Set(bottombar, "left._arrow", Widget<UISprite>("LeftArrow", bottom, true, "arrow_left"));
			Build.Set(bottombar, "right._arrow", Widget<UISprite>("RightArrow", bottom, true, "arrow_right"));
			Build.Set(bottombar, "upclose.button", Widget<UISprite>("UpClose", bottom, true, "btn_upclose"));
			Build.Set(bottombar, "bgupclose.button", Widget<UISprite>("BgUpClose", bottom, true, "btn_bgupclose"));
			var back = Widget<UISprite>("Back", bottom, true, "btn_back");
			bottombar.back = Build.Add<UIButtonObj>(back.gameObject, ("body", back.gameObject), ("button", back));
			var stick = Build.Obj("JoyStick", bottom);
			var bg = Widget<UISprite>("JoyStickBg", stick, true, "joystick_bg");
			bg.height = 200;
			Build.Add<UIJoyStick>(stick, ("bgsprite", bg), ("joystick", Widget<UISprite>("JoyStickKnob", bg.gameObject, true, "joystick")));
			Build.Set(bottombar, "joystick", stick.GetComponent<UIJoyStick>());

			var box = Build.Obj("ItemBox", go);
			var slots = new List<UISprite>();
			var frames = new List<UISprite>();
			for (int i = 0; i < itemslots; i++) {
				var slot = Widget<UISprite>("ItemSlot" + i, box);
				slots.Add(slot);
				frames.Add(Widget<UISprite>("ItemFrame" + i, slot.gameObject, false, "item_frame"));
			}
			var itembox = Build.Add<UIItemBox>(box, ("slots", slots), ("frames", frames));

			return Build.Add<UIToolBar>(go, ("topbar", topbar), ("bottombar", bottombar), ("location", Label("Location", go)), ("itembox", itembox));
		}
	}
}
