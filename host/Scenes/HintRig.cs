// The two hint panels that a stage scene holds under its UI root: the video-unlocked hint panel
// (UI.UIHint, uGUI) and the sliding hint panel (UIHintButton + UIHintView, NGUI).
// The stage rig sets the stage's `hint` field to uiRoot.GetComponentInChildren<UIHint>(true).
using EscapeSystem;
using TMPro;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Builds both hint panels as children of uiRoot; the uGUI one is built first, and the stage
	/// rig's GetComponentInChildren&lt;UIHint&gt;(true) search also reaches inactive objects.
	/// </summary>
	public static class HintRig
	{
		/// <summary>
		/// The base for the download paths: the uGUI panel appends three folders (hint1, hint2,
		/// answer) and the slider two (hint1, answer), one per label it switches between.
		/// </summary>
		const string Server = "https://hint.example/";

		public static void Build(GameObject uiRoot)
		{
			BuildHint(uiRoot);
			BuildSlider(uiRoot);
		}

		// Tabs: UIHint.OnTab 0|1|2; dialog buttons: UIHint.OnMovieYes / OnMovieNo; open: UIHint.Show; close: UIHint.Close.
		static void BuildHint(GameObject uiRoot)
		{
			var root = Host.Build.Obj("HintCanvas", uiRoot);
			// The Canvas sits on the same object as UIHint and is handed to it; `look` prints this
			// panel's texts and images only while that canvas is enabled.
			var canvas = root.AddComponent<Canvas>();
			var dl = root.AddComponent<HintTextDL>();
			var body = Host.Build.Obj("HintBody", root);
			var text = Host.Build.Add<TextMeshProUGUI>("HintText", Host.Build.Obj("HintScroll", body));
			var scroll = text.transform.parent.gameObject.AddComponent<ScrollRect>();
			// Three tab images in tab order, matching OnTab 0, 1 and 2; as built, all three show
			// the same selected sprite.
			var tabs = new Image[3];
			for (int i = 0; i < tabs.Length; i++) {
				tabs[i] = Host.Build.Add<Image>("HintTab" + (i + 1), body, ("m_Sprite", Host.Build.Sprite("tab_selected")));
			}
			// The confirm dialog starts inactive; its buttons are passed as GameObjects, Yes first
			// and No second.
			var dialog = Host.Build.Obj("HintDialog", body, false);
			var info = Host.Build.Add<TextMeshProUGUI>("DialogText", dialog);
			var buttons = new[] { Host.Build.Add<Image>("DialogYes", dialog, ("m_Sprite", Host.Build.Sprite("btn_yes"))).gameObject,
				Host.Build.Add<Image>("DialogNo", dialog, ("m_Sprite", Host.Build.Sprite("btn_no"))).gameObject };
			// Fields are set by name as plain strings, so renaming a UIHint field is not caught at
			// compile time.
			Host.Build.Add<UIHint>(root,
				("body", body), ("canvas", canvas), ("hintdl", dl),
				("paths", new[] { Server + "hint1/", Server + "hint2/", Server + "answer/" }),
				("textcontent", text), ("scrollrect", scroll), ("tabactives", tabs),
				("dialog.body", dialog), ("dialog.infotext", info), ("dialog.buttons", buttons));
		}

		// Slider: UIHintButton.OnHintSlider / OnClose; answer button: UIHintButton.OnAnswer.
		static void BuildSlider(GameObject uiRoot)
		{
			var root = Host.Build.Obj("HintSlider", uiRoot);
			// The slide tween starts disabled so it does not run on its own at load; once enabled,
			// it moves to (-300, 0, 0) in 0.3 seconds.
			var tween = Host.Build.Add<TweenPosition>("SliderButton", root, ("to", new Vector3(-300, 0, 0)), ("duration", 0.3f));
			tween.enabled = false;
			var lamp = Host.Build.Add<UI2DSprite>("HintLamp", root);
			var hintlabel = Host.Build.Add<UILabel>("SliderHintLabel", root);
			hintlabel.text = "ヒント";
			var answerlabel = Host.Build.Add<UILabel>("SliderAnswerLabel", root);
			answerlabel.text = "答え";
			// Only the hint label starts active, so `look` lists ヒント and not 答え until the answer
			// label is activated.
			answerlabel.gameObject.SetActive(false);

			var viewobj = Host.Build.Obj("HintView", root);
			// The view gets its own HintTextDL, a separate component from the uGUI panel's.
			var dl = viewobj.AddComponent<HintTextDL>();
			var body = Host.Build.Obj("HintViewBody", viewobj);
			var editor = Host.Build.Add<UIButton>("EditorButton", body);
			var scrollobj = Host.Build.Obj("HintViewScroll", viewobj);
			var panel = scrollobj.AddComponent<UIPanel>();
			panel.clipping = UIPanel.Clipping.SoftClip;
			// The clip size is written to the panel's field by name, giving a soft-clipped area of
			// 600 by 400.
			Host.Build.Set(panel, "mClipSize", new Vector2(600, 400));
			var scrollview = scrollobj.AddComponent<UIScrollView>();
			var content = Host.Build.Obj("HintViewContent", scrollobj);
			var center = content.AddComponent<UICenterOnChild>();
			var label = Host.Build.Add<UILabel>("HintViewText", content);
			var scrollbar = Host.Build.Add<UIScrollBar>("HintViewScrollBar", viewobj);
			var view = Host.Build.Add<UIHintView>(viewobj,
				("dlflag", "ON"), ("editor_button", editor), ("body", body), ("scrollview", scrollview),
				("scrollbar", scrollbar), ("center", center), ("textlabel", label), ("hinttextdl", dl));
			// dltextpaths and hintlabels both hold two entries in the same order: the hint first,
			// the answer second.
			Host.Build.Add<UIHintButton>(root,
				("sliderbutton", tween), ("hintlamp", lamp), ("hintview", view),
				("dltextpaths", new[] { Server + "hint1/", Server + "answer/" }),
				("hintlabels", new[] { hintlabel.gameObject, answerlabel.gameObject }));
		}
	}
}
