// Stage 2's scene: the garden (mother, who gives the picture diary, and the key) and the living room (the box with the
// coloured pencils, the calendar with the date). The diary close-up: its cover turns to the page, where the pencils draw
// (drawing zone), the three flowers are a colour lock and the two date digits a dial (tens 0-3, ones 0-9).
using EscapeSystem;
using StageExtension;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static partial class Scenes
	{
		static void RegisterStages2to4()
		{
			SceneManager.Register("Stage02", BuildStage02);
			SceneManager.Register("Stage03", BuildStage03);
			SceneManager.Register("Stage04", BuildStage04);
		}

		static void BuildStage02()
		{
			var rig = StageRig.Create<Stage02>();
			var st = rig.Stage;
			var sb = rig.Behavior;

			// 庭
			var garden = rig.Bg("家_庭", "庭", "居間");
			rig.BgObj("お母さん", garden, st.OnMama);
			var key = rig.BgObj("落ちている鍵", garden, st.OnGetKey);
			rig.Sprite("アサガオ_紫_赤_青", garden);

			// 居間
			var room = rig.Bg("家_居間", "居間");
			rig.BgObj("箱", room, sb.OnBg01_Box);
			rig.BgObj("カレンダー", room, sb.OnBg01_Calendar);
			rig.BgObj("庭先", room, sb.OnBg01_Rimside);
			var boxup = rig.Bg("", "居間の箱");
			var pencil = rig.BgObj("箱の色鉛筆", boxup, st.OnGetColoredPencil, 0, 0, 1, 1);
			var lid = rig.BgObj("箱のふた", boxup, st.OnUseKey, 0, 0, 1.2f, 1.2f);
			lid.transform.localPosition += new Vector3(0, 0, -1);	// in front of the pencils
			var calendar = rig.Bg("", "居間のカレンダー");
			rig.Sprite("カレンダーの印_8月15日", calendar);

			// アイテムのアップ
			rig.Up("鍵");
			rig.Up("色鉛筆");
			var diary = rig.Up("絵日記");
			var cover = rig.UpObj("絵日記の表紙", diary, st.OnDiary, 0, 0, 3, 3);
			var page = Build.Obj("絵日記のページ", diary, false);
			var pageev = page.AddComponent<UpObjEvent>();
			var zone = rig.UpObj("絵の枠", page, null, 0, 1.5f, 3, 1);
			zone.OnUp.AddListener(() => st.OnUseColoredPencil(zone.GetComponent<Collider2D>()));

			var colorlock = page.AddComponent<SpriteColorLock>();
			var flowers = new SpriteRenderer[3];
			for (int i = 0; i < flowers.Length; i++) {
				int n = i;
				flowers[i] = rig.UpObj("花" + (i + 1), page, () => colorlock.OnButtonKey(n), -1.2f + i * 1.2f, 0.3f).GetComponent<SpriteRenderer>();
			}
			// 0: 塗っていない, 1: 赤, 2: 青, 3: 紫
			Build.Set(colorlock, "colors", new[] { Color.white, Color.red, new Color(0, 0, 1), new Color(0.6f, 0.2f, 0.8f) });
			Build.Set(colorlock, "renders", flowers);

			var daylock = page.AddComponent<St02_DiaryDayLock>();
			var digits = new Sprite[10];
			for (int i = 0; i < digits.Length; i++) digits[i] = Build.Sprite("数字" + i);
			var buttons = new ButtonSprite[2];
			var days = new SpriteRenderer[2];
			for (int i = 0; i < buttons.Length; i++) {
				int n = i;
				var button = rig.UpObj("日付ボタン" + (i + 1), page, () => daylock.OnButtonKey(n), -0.6f + i * 1.2f, -1.2f);
				button.GetComponent<SpriteRenderer>().sprite = digits[0];
				buttons[i] = new ButtonSprite { render = button.GetComponent<SpriteRenderer>() };
				days[i] = rig.Sprite("日付" + (i + 1), page);
				days[i].sprite = digits[0];
			}
			Build.Set(daylock, "sprites", digits);
			Build.Set(daylock, "buttons", buttons);

			Build.Set(st, "item.keys", new[] { key });
			Build.Set(st, "item.coloredpencil", pencil);
			Build.Set(st, "diaryanima", page.AddComponent<Animator>());
			Build.Set(st, "boxlid", lid);
			Build.Set(st, "diarys", new UpObjEvent[] { cover, pageev });
			Build.Set(st, "diary_pisctlock", colorlock);
			Build.Set(st, "diary_daylock", daylock);
			Build.Set(st, "diarypict_answer", new[] { 3, 1, 2 });	// 紫・赤・青（庭のアサガオ）
			Build.Set(st, "diaryday_answer", new[] { 1, 5 });	// 15日（カレンダーの印）
			Build.Set(st, "diaryflowers", flowers);
			Build.Set(st, "diarydays", days);
		}
	}
}
