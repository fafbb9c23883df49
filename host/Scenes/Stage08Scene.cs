// Stage 8's scene: the tunnel (its right wall and the gate with the word lock of four 3D-text slots), the copse (the
// stick, the bush to the shrine, the rope to the tunnel), the shrine (its roof with the ball and the box, the beer case
// placed under it, the torii) and the vacant lot (the baseball boy who fades away, the beer case, a sign); the item close-ups (the
// box holds the loupe) and the last fade to the ending.
using UnityEngine;
using UnityEngine.SceneManagement;
using EscapeSystem;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildStage08()
		{
			var rig = StageRig.Create<Stage08>();
			var st = rig.Stage;
			var sb = rig.Behavior;
			Build.Set(st, "fadetime", 1f);
			Build.Set(st, "clearanima", true);

			// トンネル
			var tunnel = rig.Bg("外_トンネル", "トンネル", "", "", "雑木林");
			rig.BgObj("右壁", tunnel, () => sb.OnBgUpShow("トンネルの右壁"));
			var gate = rig.BgObj("門", tunnel, () => sb.OnBgUpShow("トンネルの門"));
			Build.Set(st, "doorlock_anima", gate.gameObject.AddComponent<Animator>());
			var wall = rig.Bg("", "トンネルの右壁");
			var loupe = rig.BgObj("壁の文字", wall, st.OnBg08_Wall, 0, 0, 3, 2);
			loupe.IsRender = false;

			// 門の言葉の錠: 4 枠、枠ごとに 5 文字
			var gateup = rig.Bg("", "トンネルの門");
			var texts = new TextMesh[4];
			for (int i = 0; i < 4; i++) {
				texts[i] = Build.Obj("文字" + (i + 1), gateup).AddComponent<TextMesh>();
				texts[i].transform.localPosition = new Vector3(-1.5f + i, 0.6f, 0);
			}
			var doorlock = Build.Add<Text3DLock>(gateup, ("letters", new[] { "あいうえお", "まみむめも", "あいうえお", "だぢづでど" }), ("texts", texts));
			for (int i = 0; i < 4; i++) {
				int slot = i;
				rig.BgObj("文字ボタン" + (i + 1), gateup, () => doorlock.OnButtonKey(slot), -1.5f + i, -0.6f);
			}

			// 雑木林
			var copse = rig.Bg("外_雑木林", "雑木林", "", "", "空き地");
			var treebow = rig.BgObj("木の棒", copse, st.OnGetTreeBow);
			rig.BgObj("藪", copse, sb.OnBg06_Bush);
			rig.BgObj("はしごのロープ", copse, sb.OnBg06_Rope);

			// お堂
			var shrine = rig.Bg("外_お堂", "お堂", "", "", "雑木林");
			rig.BgObj("屋根", shrine, st.OnRoof);
			var ball = rig.BgObj("ボール", shrine, st.OnGetBall);
			ball.gameObject.SetActive(false);
			var bgbeercase = rig.Sprite("置いたケース", shrine, false);
			var shrinebox = rig.BgObj("屋根の箱", shrine, st.OnGetRoofBox);
			rig.BgObj("鳥居", shrine, sb.OnBg07_Torii);
			rig.Bg("", "お堂の鳥居");
			var roof = rig.Bg("", "お堂の屋根の上");
			var roofball = rig.BgObj("屋根のボール", roof, st.OnUseTreeBow);
			Build.Set(st, "ballanima", roofball.gameObject.AddComponent<Animator>());
			var roofbox = rig.BgObj("屋根の上の箱", roof, st.OnGetRoofBox);

			// 空き地
			var lot = rig.Bg("外_空き地", "空き地");
			rig.BgObj("金網", lot, sb.OnBg05_WireMesh);
			var boy = rig.BgObj("野球少年", lot, st.OnBg05_Boy);
			var bg05boy = Tween(boy.gameObject, st.Bg05_BoyTweenFinish, 1, 0, boy.GetComponent<Collider2D>(), boy.GetComponent<SpriteRenderer>());
			var beercase = rig.BgObj("ビールケース", lot, st.OnGetBeerCase);
			var sign = rig.BgObj("看板", lot, st.OnGetSign);

			// アイテムのアップ
			foreach (var tag in new[] { "木の棒", "野球ボール", "ケース", "ルーペ", "看板" }) rig.Up(tag);
			var box = rig.Up("箱");
			var uploupe = rig.UpObj("箱のルーペ", box, st.OnGetLoupe);

			// 最後のフェード（画面を覆う）
			var fader = Build.Obj("LastFader", rig.UIRoot);
			var cover = rig.Sprite("last_fade", fader);
			cover.color = new Color(0, 0, 0, 0);
			var lastfader = Tween(fader, st.LastFaderTweenFinish, 0, 1, null, cover);

			Build.Set(st, "item.treebow", treebow);
			Build.Set(st, "item.ball", ball);
			Build.Set(st, "item.beercase", beercase);
			Build.Set(st, "item.loupe", uploupe);
			Build.Set(st, "item.boxs", new[] { roofbox, shrinebox });
			Build.Set(st, "item.signs", new[] { sign });
			Build.Set(st, "bg05boy", bg05boy);
			Build.Set(st, "bgbeercase", bgbeercase);
			Build.Set(st, "loupe", loupe);
			Build.Set(st, "door_lock", doorlock);
			Build.Set(st, "lastfader", lastfader);
		}
	}
}
