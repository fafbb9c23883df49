// Stage 1's scene: the dinner table in the living room (barley tea, four cups, chopsticks named 1-4 for the four
// seats, the meal), the fan, the box and the calendar; past the rim the garden and the way out (slope, vacant lot,
// copse) that the shared stage behaviour moves between.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static partial class Scenes
	{
		static void RegisterStage01()
		{
			SceneManager.Register("Stage01", BuildStage01);
		}

		static void BuildStage01()
		{
			// st gets this stage's own handlers, and sb the shared stage behaviour's handlers
			// (box, calendar, gate, rim), which other stages use as well.
			var rig = StageRig.Create<Stage01>();
			var st = rig.Stage;
			var sb = rig.Behavior;
			// These two stage fields are set by name before any background is built.
			Build.Set(st, "fadetime", 1f);
			Build.Set(st, "clearanima", true);
			rig.TapEffectOn();

			// 居間
			var room = rig.Bg("家_居間", "居間");
			var pod = rig.BgObj("麦茶", room, st.OnGetPod);
			var chopsticks = rig.BgObj("箸", room, st.OnGetChopsticks);
			var table = rig.BgObj("テーブル", room, () => sb.OnBgUpShow("居間のテーブル"));
			var bgcups = new SpriteRenderer[4];
			// Four hidden cups under the table object; in every array of four here, index i stands
			// for seat i + 1.
			for (int i = 0; i < 4; i++) bgcups[i] = rig.Sprite("コップ" + (i + 1), table.gameObject, false);
			var bgholder = rig.Sprite("箸置き台", room, false);
			var fan = rig.BgObj("扇風機", room, () => sb.OnBgUpShow("居間の扇風機"));
			rig.BgObj("箱", room, sb.OnBg01_Box);
			// Judging by the note, the trailing numbers place and size the tap area; here it
			// reaches up under the menu button.
			rig.BgObj("カレンダー", room, sb.OnBg01_Calendar, 2.2f, 3.9f, 0.8f, 1.4f);	// reaches under the menu button
			// The rim is a wide strip low in the room that calls the stage's own OnRimside, while
			// 庭先 below calls the shared OnBg01_Rimside.
			rig.BgObj("縁側", room, st.OnRimside, 0, -3.2f, 5.6f, 1.4f);
			rig.BgObj("庭先", room, sb.OnBg01_Rimside);

			// 居間の背景のアップ
			var tableup = rig.Bg("", "居間のテーブル");
			var cups = new SpriteRenderer[4];
			var points = new Transform[4];
			var sticks = new EscapeSystem.BgObjEvent[4];
			for (int i = 0; i < 4; i++) {
				// seat copies i so each lambda keeps its own seat; capturing i itself would pass 4
				// to every OnTable call once the loop ends.
				int seat = i;
				// The seats step 1.2 apart from x -1.8: -1.8, -0.6, 0.6 and 1.8.
				var s = rig.BgObj("席" + (i + 1), tableup, () => st.OnTable(seat), -1.8f + i * 1.2f, 0, 1, 2);
				cups[i] = rig.Sprite("テーブルのコップ" + (i + 1), tableup, false);
				points[i] = Build.Obj("箸立て" + (i + 1), tableup).transform;
				// Chopstick point i takes seat i's local position, so it sits where that seat's
				// tap area is.
				points[i].localPosition = s.transform.localPosition;
			}
			for (int i = 0; i < 4; i++) {
				// The sticks are named just 1 to 4, one per seat, and get a bare BgObjEvent each
				// instead of a tap handler from BgObj.
				var stick = rig.Sprite((i + 1).ToString(), tableup, false);
				sticks[i] = stick.gameObject.AddComponent<EscapeSystem.BgObjEvent>();
			}
			var fanup = rig.Bg("", "居間の扇風機");
			rig.BgObj("扇風機のスイッチ", fanup, sb.OnBg01_Fan);
			// The room's fan and its close-up each get their own Animator, and both go to rig.Fan
			// by field name.
			Build.Set(rig.Fan, "anima", fan.gameObject.AddComponent<Animator>());
			Build.Set(rig.Fan, "upanima", rig.Anim("扇風機アップ", fanup));
			rig.Bg("", "居間の箱");
			rig.Bg("", "居間のカレンダー");

			// 外（縁側の先）
			var garden = rig.Bg("家_庭", "庭", "居間");
			rig.BgObj("門", garden, sb.OnBg02_Gate);
			rig.Bg("外_坂", "坂", "空き地", "庭");
			var lot = rig.Bg("外_空き地", "空き地", "", "坂");
			rig.BgObj("金網", lot, sb.OnBg05_WireMesh);
			rig.Bg("外_雑木林", "雑木林", "", "", "空き地");

			// アイテムのアップ
			var podup = rig.Up("麦茶");
			// The closed and open lids share one tap area and handler; the open one starts
			// inactive, and podlids lists the closed one first.
			var lidclosed = rig.UpObj("フタ", podup, st.OnPodLid, 0, 1, 1, 1);
			var lidopen = rig.UpObj("開いたフタ", podup, st.OnPodLid, 0, 1, 1, 1);
			lidopen.gameObject.SetActive(false);
			foreach (var tag in new[] { "箸4膳", "箸1", "箸2", "箸3", "箸4" }) rig.Up(tag);

			// ごはん（アップカメラに直接映す）
			var meal = Build.Obj("ごはん", rig.UpScreen.transform.parent.gameObject, false);
			meal.transform.localPosition = new Vector3(0, 0, 10);
			// Rice ball, somen and tea sit at x -1.5, 0 and 1.5.
			var riceball = rig.UpObj("おにぎり", meal, st.OnRiceBall, -1.5f, 0, 1, 1);
			var somen = rig.BgObj("そうめん", meal, st.OnSomen, 0, 0, 1, 1);
			var somenanim = rig.Anim("そうめんのアニメ", somen.gameObject);
			var tea = rig.UpObj("お茶", meal, st.OnTea, 1.5f, 0, 1, 1);

			// Stage fields are set by string name, so a renamed Stage01 field is not caught when
			// compiling.
			Build.Set(st, "item.pod", pod);
			Build.Set(st, "item.chopsticks", chopsticks);
			Build.Set(st, "podlids", new[] { lidclosed, lidopen });
			Build.Set(st, "table.body", table.gameObject);
			Build.Set(st, "table.bgteacups", bgcups);
			Build.Set(st, "table.teacups", cups);
			Build.Set(st, "table.bgchopstick", bgholder);
			Build.Set(st, "table.chopsticks", sticks);
			Build.Set(st, "table.chopstick_points", points);
			Build.Set(st, "table.upcuisine", meal);
			Build.Set(st, "table.upsomen", somenanim);
			Build.Set(st, "table.somen", somen);
			// The rice ball and tea each get two sprites as children of their tap objects.
			Build.Set(st, "table.riceballs", new[] { rig.Sprite("おにぎり1", riceball.gameObject), rig.Sprite("おにぎり2", riceball.gameObject) });
			Build.Set(st, "table.teas", new[] { rig.Sprite("お茶1", tea.gameObject), rig.Sprite("お茶2", tea.gameObject) });
		}
	}
}
