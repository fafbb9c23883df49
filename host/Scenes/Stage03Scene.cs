// Stage 3's scene: the slope with its curve mirror (a butterfly shows after a long look), the garden (the bottle cup,
// the morning glory), the vacant lot (the boy who asks for the password) and the copse (the bottle: the cup set on it,
// then the three cups swapped into order show the hint). The password box is the uGUI input under the "OtherUI" root.
using EscapeSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildStage03()
		{
			var rig = StageRig.Create<Stage03>();
			var st = rig.Stage;
			var sb = rig.Behavior;

			// 坂
			var slope = rig.Bg("外_坂", "坂", "空き地", "庭");
			rig.BgObj("カーブミラー", slope, () => sb.OnBgUpShow("坂のカーブミラー"));
			var mirror = rig.Bg("", "坂のカーブミラー");
			var flies = new Animator[3];
			flies[0] = rig.Sprite("ミラーのアゲハ", mirror).gameObject.AddComponent<Animator>();
			flies[1] = rig.Sprite("アゲハ1", slope, false).gameObject.AddComponent<Animator>();
			flies[2] = rig.Sprite("アゲハ2", slope, false).gameObject.AddComponent<Animator>();

			// 庭
			var garden = rig.Bg("家_庭", "庭");
			var cup = rig.BgObj("縁側の水筒の蓋", garden, st.OnGetBottleLid);
			rig.BgObj("アサガオ", garden, () => sb.OnBgUpShow("庭のアサガオ"));
			rig.BgObj("門", garden, sb.OnBg02_Gate);
			var flower = rig.Bg("", "庭のアサガオ");
			var flowerfly = rig.Sprite("アサガオのアゲハ", flower).gameObject;
			flowerfly.SetActive(false);

			// 空き地・雑木林
			var lot = rig.Bg("外_空き地", "空き地", "", "坂");
			rig.BgObj("男の子", lot, st.OnBoy);
			rig.BgObj("金網", lot, sb.OnBg05_WireMesh);
			var copse = rig.Bg("外_雑木林", "雑木林", "", "", "空き地");
			rig.BgObj("水筒", copse, st.OnBottle, 0, 0, 1, 1.5f);
			var bgcups = new BgObjEvent[3];
			for (int i = 0; i < 3; i++) {
				bgcups[i] = rig.Sprite("水筒のカップ" + (i + 1), copse, false).gameObject.AddComponent<BgObjEvent>();
				bgcups[i].Position = copse.transform.position + new Vector3(-0.4f + i * 0.4f, 0.9f, 0);
			}

			// 雑木林の水筒（アップ）: 口に蓋を置くと 3 つのカップを入れ替えられる
			var bottle = rig.Bg("", "雑木林の水筒");
			var uplid = rig.Sprite("水筒に置いた蓋", bottle, false).gameObject.AddComponent<BgObjEvent>();
			var mouth = rig.BgObj("水筒の口", bottle, null, 0, -0.8f, 1.5f, 0.6f);
			mouth.OnUp.AddListener(() => st.OnUseBottleLid(mouth.GetComponent<Collider2D>()));
			var cups = new BgObjEvent[3];
			var bottlelock = Build.Obj("水筒のカップ錠", rig.Root).AddComponent<St03_Bottle>();
			for (int i = 0; i < 3; i++) {
				int n = i;
				cups[i] = rig.BgObj("カップ" + (i + 1), bottle, () => bottlelock.OnCups(n), -1.2f + i * 1.2f, 0.5f, 0.8f, 0.8f);
			}
			Build.Set(bottlelock, "cups", cups);
			Build.Set(bottlelock, "upvalue", 0.3f);
			var hint = rig.Bg("", "雑木林の水筒のヒント");
			rig.Sprite("カップの文字_な_か_ま", hint);

			// 合言葉の入力欄（別のルート）
			var other = Build.Obj("OtherUI", null, true, "UI");
			var canvas = other.AddComponent<Canvas>();
			Build.Add<UIInputUGUI>(other, ("canvas", canvas), ("input", Build.Add<InputField>("InputField", other)),
				("uiinput", Build.Add<TMP_InputField>("合言葉", other)));

			Build.Set(st, "item.bottlelids", new[] { cup });
			Build.Set(st, "upbottle_lid", uplid);
			Build.Set(st, "bgbottle_lids", bgcups);
			Build.Set(st, "bottle_lock", bottlelock);
			Build.Set(st, "butterflys", flies);
			Build.Set(st, "flower_butterfly", flowerfly);

			rig.Up("水筒の蓋");
		}
	}
}
