// The stage rig every stage scene shares: the stage object (StageNN + StageBehavior), the managers, the three cameras,
// the UI (tool bars, item box, menu, clear screen, text window, hints), the input trigger, the prison effect and the ads.
// Usage in a stage builder:
//   var rig = StageRig.Create<Stage01>();                    // rig.Stage is the Stage01, rig.Behavior its StageBehavior
//   var room = rig.Bg("家_居間", "居間", "", "", "");          // a background (left/right/back: bgtag reached, "" = none)
//   var box = rig.Bg("", "居間の箱", "", "", "");               // a background close-up: empty leveltag
//   rig.BgObj("箱", room, () => rig.Behavior.OnBg01_Box());   // a tappable background object (BgObjEvent, OnUp wired)
//   var tea = rig.Up("麦茶");                                  // an item close-up view named by its tag
//   rig.UpObj("フタ", tea, rig.Stage.OnPodLid);                // a tappable close-up object (UpObjEvent)
//   Build.Set(rig.Stage, "fadetime", 1f);                     // the stage's own inspector values
// Backgrounds live around world x=0 (layer 8, bg camera), close-ups around x=100 (layer 9, up camera), the UI around
// x=200 (layer UI, UI camera), so `tap NAME` reaches each through its own camera. Tappable objects without a position are
// laid out on a grid of free cells in the middle of the screen (clear of the top and bottom bars).
using System;
using System.Collections.Generic;
using EscapeSystem;
using UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	public class StageRig
	{
		public const int BgLayer = 8, UpLayer = 9, UILayer = 5;
		public const float UpX = 100, UIX = 200;

		public GameObject Root;	// the stage object
		public BaseGameManager Manager;
		public StageBehavior Behavior;
		public Bg01_Fan Fan;	// the living-room fan (every StageBehavior needs one); set anima/upanima with Build.Set
		public GameObject Backgrounds, UpScreen, UIRoot;
		public InputEventTrigger Input;
		public UIToolBar ToolBar;
		public UIMenu Menu;
		public UIStageClear Clear;
		public UITextWindow TextWindow;
		public GameObject TapEffect;	// the tap effect prefab; switched on with TapEffectOn()

		readonly List<BgObjManager.BgData> bgs = new List<BgObjManager.BgData>();
		int bgcell, upcell;

		public static StageRig<T> Create<T>(bool prison = true) where T : BaseGameManager
		{
			var rig = new StageRig<T>();
			rig.Setup(typeof(T), prison);
			rig.Stage = (T)rig.Manager;
			return rig;
		}

		void Setup(Type stagetype, bool prison)
		{
			Root = Build.Obj("Stage");
			Manager = (BaseGameManager)Root.AddComponent(stagetype);
			Behavior = Build.Add<StageBehavior>(Root, ("movetime", 0.5f), ("movecolor", Color.black));
			Fan = Build.Add<Bg01_Fan>("Fan", Root);
			Build.Set(Behavior, "bg01.fan", Fan);

			var bgcam = Camera("BgCamera", 0, BgLayer);
			bgcam.tag = "MainCamera";
			bgcam.AddComponent<BgCamera>();
			Backgrounds = Build.Obj("Backgrounds", null, true);
			Backgrounds.layer = BgLayer;
			var bgmanager = Backgrounds.AddComponent<BgObjManager>();
			Build.Set(bgmanager, "bgs", bgs);

			var upcam = Camera("UpCamera", UpX, UpLayer);
			var upcamera = upcam.AddComponent<UpCamera>();
			SpriteOn(Build.Obj("UpFrame", upcam), "up_frame");
			UpScreen = Build.Obj("UpScreen", upcam);
			UpScreen.transform.localPosition = new Vector3(0, 0, 10);
			var upmanager = UpScreen.AddComponent<UpScreenManager>();
			var cameras = Build.Add<CameraController>(Root, ("bgcamera", bgcam), ("upcamera", upcamera));
			var items = Build.Add<ItemManager>(Root);

			UIRoot = Build.Obj("UI Root", null, true, "UI");
			UIRoot.transform.position = new Vector3(UIX, 0, 0);
			var uimanager = UIRoot.AddComponent<UIManager>();
			var uicam = Build.Obj("UICamera", UIRoot);
			uicam.transform.localPosition = Vector3.zero;	// NGUI: the UI camera sits on the UI plane
			uicam.AddComponent<Camera>().cullingMask = 1 << UILayer;
			uicam.AddComponent<UICamera>();
			ToolBar = BuildToolBar(UIRoot);
			var menu = Build.Obj("Menu", UIRoot);
			var menubody = Build.Obj("MenuBody", menu, false);
			menubody.AddComponent<BoxCollider2D>().size = new Vector2(6, 10);	// the open menu takes every touch
			Menu = Build.Add<UIMenu>(menu, ("body", menubody));
			// The menu's portrait switch: a slider knob tweened between its two ends (UICharaSwitchButton.OnHintSlider).
			var knob = Sprite("CharaSwitchKnob", menubody, "btn_slider", -0.5f, -3f);
			var slide = Build.Add<TweenPosition>(knob.gameObject, ("from", new Vector3(-0.5f, -3f, 0)), ("to", new Vector3(0.5f, -3f, 0)), ("duration", 0.2f));
			slide.enabled = false;
			Build.Add<UICharaSwitchButton>("CharaSwitch", menubody, ("sliderbutton", slide));
			var clear = Build.Obj("StageClear", UIRoot);
			var clearbody = Build.Obj("ClearBody", clear, false);
			clearbody.AddComponent<BoxCollider2D>().size = new Vector2(6, 10);
			Build.Add<UILabel>("ClearLabel", clearbody).text = "STAGE CLEAR";
			var fade = Build.Add<UISprite>("ClearFade", clear);
			fade.gameObject.SetActive(false);
			Clear = Build.Add<UIStageClear>(clear, ("body", clearbody), ("fade", fade));

			var textwindow = TextWindow = UIRig.TextWindow(UIRoot);
			HintRig.Build(UIRoot);
			AdRig.Build();

			Input = Build.Add<InputEventTrigger>("Input", Root, ("bgobjlayers", (LayerMask)(1 << BgLayer)), ("upobjlayers", (LayerMask)(1 << UpLayer)));
			TapEffect = Build.Obj("TapEffect", Build.Obj("Prefabs", Root, false));	// a prefab: kept out of the shown scene
			SpriteOn(TapEffect, "tap_effect");
			Build.Add<ParticleSystem>(TapEffect, ("duration", 0.5f), ("looping", false), ("stopAction", ParticleSystemStopAction.Disable));
			TapEffect.AddComponent<ParticleBuffer>();	// plays it each time the pool shows it
			Build.Set(Input, "tapprefab", TapEffect);

			Build.Set(Manager, "bgobjmanager", bgmanager);
			Build.Set(Manager, "upscreenmanager", upmanager);
			Build.Set(Manager, "itemmanager", items);
			Build.Set(Manager, "cameracontroller", cameras);
			Build.Set(Manager, "uimanager", uimanager);
			Build.Set(Manager, "inputtrigger", Input);
			Build.Set(Manager, "textwindow", textwindow);
			Build.Set(Manager, "hint", UIRoot.GetComponentInChildren<UIHint>(true));
			if (prison) Build.Set(Manager, "prison", BuildPrison(UIRoot));
			var dust = Build.Obj("Dust", Root, false);	// the clear's dust: a particle effect played on enable
			dust.AddComponent<ParticleSystem>();
			dust.AddComponent<ParticleBuffer>();
			Build.Set(Manager, "dust", dust);
			Build.Set(Manager, "dusttime", 1f);
		}

		static SpriteRenderer SpriteOn(GameObject g, string sprite)
		{
			var s = g.AddComponent<SpriteRenderer>();
			s.sprite = Build.Sprite(sprite);
			return s;
		}

		static GameObject Camera(string name, float x, int layer)
		{
			var g = Build.Obj(name);
			g.layer = layer;
			g.transform.position = new Vector3(x, 0, -10);
			g.AddComponent<Camera>().cullingMask = 1 << layer;
			return g;
		}

		// A UI sprite; with a collider when it is a button (the host calls its persistent method; a touch on it stays in the UI).
		static UISprite Sprite(string name, GameObject parent, string sprite, float x, float y, bool collider = true)
		{
			var s = Build.Add<UISprite>(name, parent);
			s.spriteName = sprite;
			s.transform.localPosition = new Vector3(x, y, 0);
			if (collider) s.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			return s;
		}

		static UIToolBar BuildToolBar(GameObject ui)
		{
			var bar = Build.Obj("ToolBar", ui);
			var top = Build.Obj("Topbar", bar);
			top.transform.localPosition = new Vector3(0, 4.5f, 0);
			var topbar = Build.Add<UITopbar>(top, ("select.button", Sprite("SelectButton", top, "btn_select", -2.2f, 0)),
				("menu.button", Sprite("MenuButton", top, "btn_menu", 2.2f, 0)));
			var location = Build.Add<UILabel>("Location", top);

			var bottom = Build.Obj("Bottombar", bar);
			bottom.transform.localPosition = new Vector3(0, -4.4f, 0);
			var back = Build.Obj("BackButton", bottom);
			var stick = Build.Obj("JoyStick", bottom);
			var stickbg = Sprite("JoyStickBg", stick, "joystick_bg", 0, 0, false);
			stickbg.height = 2;	// UI units are world units here (UI Root scale 1)
			var joystick = Build.Add<UIJoyStick>(stick, ("joystick", Sprite("JoyStickKnob", stick, "joystick", 0, 0, false)), ("bgsprite", stickbg));
			var bottombar = Build.Add<UIBottombar>(bottom,
				("left._arrow", Sprite("LeftArrow", bottom, "arrow_left", -2.2f, 0)),
				("right._arrow", Sprite("RightArrow", bottom, "arrow_right", 2.2f, 0)),
				("upclose.button", Sprite("UpCloseButton", bottom, "btn_close", 0, 0)),
				("bgupclose.button", Sprite("BgUpCloseButton", bottom, "btn_close", 0, 0.9f)),
				("joystick", joystick),
				("back", Build.Add<UIButtonObj>(back, ("body", back), ("button", Sprite("BackSprite", back, "btn_back", 0, -0.5f)))));

			var box = Build.Obj("ItemBox", bar);
			box.transform.localPosition = new Vector3(0, 3.4f, 0);
			var slots = new UISprite[6];
			var frames = new UISprite[6];
			for (int i = 0; i < slots.Length; i++) {
				slots[i] = Sprite("ItemSlot" + (i + 1), box, "", -2.25f + i * 0.9f, 0);
				frames[i] = Sprite("ItemFrame" + (i + 1), slots[i].gameObject, "item_frame", 0, 0, false);
			}
			var itembox = Build.Add<UIItemBox>(box, ("slots", slots), ("frames", frames));

			var battery = Build.Obj("Battery", top);
			var batterycomp = Build.Add<UIBattery>(battery, ("batterylabel", Build.Add<UILabel>("BatteryLabel", battery)),
				("batterylevel", Build.Add<UI2DSprite>("BatteryLevel", battery)));
			return Build.Add<UIToolBar>(bar, ("topbar", topbar), ("bottombar", bottombar), ("location", location), ("itembox", itembox), ("battery", batterycomp));
		}

		// The stage number with its chains, shown before the fade-in.
		static PrisonEffect BuildPrison(GameObject ui)
		{
			var g = Build.Obj("Prison", ui);
			var chains = Build.Obj("Chains", g, false);
			var numbers = new Sprite[10];
			for (int i = 0; i < 10; i++) numbers[i] = Build.Sprite("number_" + i);
			return Build.Add<PrisonEffect>(g, ("chains", chains.AddComponent<Animation>()),
				("stageid", new[] { Build.Add<Image>("StageId1", chains), Build.Add<Image>("StageId10", chains) }), ("numbers", numbers));
		}

		/// <summary>A background (empty leveltag: a background close-up); left/right/back name the bgtag reached, "" none.</summary>
		public GameObject Bg(string leveltag, string bgtag, string left = "", string right = "", string back = "")
		{
			var body = Build.Obj(bgtag, Backgrounds);
			SpriteOn(body, "bg_" + bgtag);
			bgs.Add(new BgObjManager.BgData { leveltag = leveltag, bgtag = bgtag, body = body, left = left, right = right, back = back });
			return body;
		}

		/// <summary>An item close-up view under the UpScreenManager, named by its tag.</summary>
		public GameObject Up(string uptag)
		{
			var body = Build.Obj(uptag, UpScreen);
			SpriteOn(body, "up_" + uptag);
			return body;
		}

		/// <summary>A tappable background object: BgObjEvent + sprite + box collider; onUp runs on release. No position: next free cell.</summary>
		public BgObjEvent BgObj(string name, GameObject parent, UnityAction onUp, float? x = null, float? y = null, float w = 0.4f, float h = 0.4f)
		{
			return Obj<BgObjEvent>(name, parent, onUp, Cell(ref bgcell, x, y), w, h);
		}

		/// <summary>A tappable close-up object (UpObjEvent), as BgObj.</summary>
		public UpObjEvent UpObj(string name, GameObject parent, UnityAction onUp, float? x = null, float? y = null, float w = 0.4f, float h = 0.4f)
		{
			return Obj<UpObjEvent>(name, parent, onUp, Cell(ref upcell, x, y), w, h);
		}

		/// <summary>A plain sprite (no collider) under parent, e.g. a cup that a stage shows or hides.</summary>
		public SpriteRenderer Sprite(string name, GameObject parent, bool enabled = true)
		{
			var s = SpriteOn(Build.Obj(name, parent), name);
			s.enabled = enabled;
			return s;
		}

		/// <summary>An Animator on its own object (animation events are called by the host: `Type.Method`).</summary>
		public Animator Anim(string name, GameObject parent)
		{
			return Build.Obj(name, parent).AddComponent<Animator>();
		}

		/// <summary>Switches the tap effect on (shown where a tap is released).</summary>
		public void TapEffectOn(string timing = "Release")
		{
			Build.Set(Input, "tapeffectactive", "ON");
			Build.Set(Input, "tapeffecttiming", timing);
		}

		// The grid of free cells in the middle of the screen (x -2.2..2.2, y 2.4..-2.2, below the item box and above the
		// bottom bar); cells are local to the parent's origin.
		static Vector2 Cell(ref int cell, float? x, float? y)
		{
			if (x.HasValue && y.HasValue) return new Vector2(x.Value, y.Value);
			int c = cell++ % 48;
			return new Vector2(-2.2f + (c % 6) * 0.88f, 2.4f - (c / 6) * 0.66f);
		}

		T Obj<T>(string name, GameObject parent, UnityAction onUp, Vector2 pos, float w, float h) where T : IObjEvent
		{
			var g = Build.Collider(name, parent, pos.x, pos.y, w, h);
			SpriteOn(g, name);
			var e = g.AddComponent<T>();
			if (onUp != null) e.OnUp.AddListener(onUp);
			return e;
		}
	}

	public class StageRig<T> : StageRig where T : BaseGameManager
	{
		public T Stage;
	}
}
