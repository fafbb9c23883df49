// The title (Home) and the stage select (Select). Select is the NGUI screen (UIStageSelect), or
// the uGUI one (UIStageSelectUGUI) when the environment variable HOST_SELECT is "ugui".
using System;
using UI.StageSelect;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// One title per stage; the uGUI select builds one level button per entry, and the NGUI
		/// select hands the array to UIStageSelect as labels.
		/// </summary>
		static readonly string[] StageTitles = { "一日目", "二日目", "三日目", "四日目", "五日目", "六日目", "七日目", "八日目" };

		static void RegisterHome()
		{
			SceneManager.Register("Home", BuildHome);
			SceneManager.Register("Select", () => {
				// The variable is read on each load of Select, not once at registration, so it
				// decides the screen for every Select load in a run.
				if (Environment.GetEnvironmentVariable("HOST_SELECT") == "ugui") {
					BuildSelectUGUI();
				} else {
					BuildSelect();
				}
			});
		}

		static void BuildHome()
		{
			AdRig.Build();
			var bg = Build.Obj("bg");
			Build.Add<SpriteRenderer>("bg_home", bg).sprite = Build.Sprite("home_bg");
			// The two cleared backgrounds start disabled over home_bg, so `look` lists only
			// bg_home among these sprites, since it skips disabled renderers.
			var cleareds = new SpriteRenderer[2];
			for (int i = 0; i < cleareds.Length; i++) {
				cleareds[i] = Build.Add<SpriteRenderer>("bg_cleared" + (i + 1), bg);
				cleareds[i].sprite = Build.Sprite("home_cleared" + (i + 1));
				cleareds[i].enabled = false;
			}
			var ui = UIRig.Root();
			var title = Build.Add<Animator>("title", ui);
			UIRig.Widget<UISprite>("logo", title.gameObject, true, "logo");
			// Each entry is a label whose object is named button_ plus its text, so object names
			// and shown texts match.
			foreach (var button in new[] { "はじめから", "つづきから", "ステージセレクト", "他の脱出ゲーム", "不具合報告" }) {
				UIRig.Label("button_" + button, ui, button);
			}
			// The continue dialog starts inactive and is handed to Home together with the title
			// animator and the cleared backgrounds.
			var dialog = Build.Obj("ContinueDialog", ui, false);
			UIRig.Label("question", dialog, "キャラクターの表示はこのままでいいですか？");
			UIRig.Label("yes", dialog, "はい");
			UIRig.Label("no", dialog, "いいえ");
			// Home and ActPackage get no parent, while AdEscapeBaner sits under the UI root;
			// `look` reports that banner only while its IsShow is true.
			Build.Add<Home>("Home", null,
				("actpackage", Build.Add<ActPackage_Old>("ActPackage", null)),
				("escape", Build.Add<AdEscapeBaner>("AdEscapeBaner", ui)),
				("dialog", dialog), ("title", title), ("bgcleareds", cleareds));
		}

		static void BuildSelect()
		{
			AdRig.Build();
			var ui = UIRig.Root();
			// The grid lays out levels two per line in 300 by 120 cells; only one level object is
			// built here, and it goes to UIStageSelect as baselevel with the eight titles.
			var grid = Build.Add<UIGrid>("grid", ui, ("maxPerLine", 2), ("cellWidth", 300f), ("cellHeight", 120f));
			var level = Build.Obj("level", grid.gameObject);
			level.AddComponent<UIButton>();
			var coll = level.AddComponent<BoxCollider2D>();
			// The collider matches the grid cell, 300 by 120, and is passed to UIStageLevel as
			// coll.
			coll.size = new Vector2(300, 120);
			// A local helper: a UI2DSprite child of level whose mSprite field is set to the name
			// string itself.
			UI2DSprite Sprite(string name) => Build.Add<UI2DSprite>(name, level, ("mSprite", name));
			Build.Add<UIStageLevel>(level, ("release", Sprite("level_release")), ("disable", Sprite("level_locked")),
				("clear", Sprite("level_clear")), ("number", UIRig.Label("number", level)),
				("selection", UIRig.Label("selection", level)), ("coll", coll));
			UIRig.Label("home", ui, "ホーム");
			Build.Add<UIStageSelect>("StageSelect", ui, ("baselevel", level), ("labels", StageTitles));
		}

		// Each level is a button image (UIStageLevelUGUI.OnLevel with its stage number) over a frame image.
		static void BuildSelectUGUI()
		{
			AdRig.Build();
			var canvas = Build.Obj("Canvas", null, true, "UI");
			canvas.AddComponent<Canvas>();
			var levels = new UIStageLevelUGUI[StageTitles.Length];
			for (int i = 0; i < levels.Length; i++) {
				// The level objects are named level1 to level8, and each has a child named frame,
				// so `tap frame` finds only one; a path end such as level3/frame picks a given
				// level.
				var button = Build.Obj("level" + (i + 1), canvas);
				button.AddComponent<Button>();
				var frame = Build.Add<Image>("frame", button, ("m_Sprite", "level_frame"));
				// buttons holds the level's own image, added to the button object with sprite
				// level plus its number, first, and the frame second.
				levels[i] = Build.Add<UIStageLevelUGUI>(button,
					("buttons", new[] { Build.Add<Image>(button, ("m_Sprite", "level" + (i + 1))), frame }));
			}
			var bell = Build.Add<Image>("bell", canvas, ("m_Sprite", "bell")).gameObject;
			var bg2 = Build.Add<Image>("bg2", canvas, ("m_Sprite", "select_bg_end")).gameObject;
			// bg2 starts inactive; the home image gets a Button but is not handed to
			// UIStageSelectUGUI.
			bg2.SetActive(false);
			Build.Add<Image>("home", canvas, ("m_Sprite", "button_home")).gameObject.AddComponent<Button>();
			Build.Add<UIStageSelectUGUI>("StageSelect", canvas, ("buttons", levels), ("bell", bell), ("bg2", bg2));
		}
	}
}
