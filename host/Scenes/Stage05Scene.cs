// Stage 5's scene: the vacant lot (tree, weed, scarab), the slope (stairs to the shop, the stairs boy, mantis), the
// garden (ladybug), the shop (aunt, ice box, the child who runs off) and the bug-sumo ring; the close-ups of the coin,
// the ice, the bug cage and the cage's two locks (a picture dial and two colour parts).
using UnityEngine;
using UnityEngine.SceneManagement;
using EscapeSystem;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Registers the builders for stages 5 to 8 with the scene manager, each under its
		/// "StageNN" name.
		/// </summary>
		static void RegisterStages5to8()
		{
			SceneManager.Register("Stage05", BuildStage05);
			SceneManager.Register("Stage06", BuildStage06);
			SceneManager.Register("Stage07", BuildStage07);
			SceneManager.Register("Stage08", BuildStage08);
		}

		static void BuildStage05()
		{
			// Creates the shared stage object, managers, cameras and UI; rig.Stage is the Stage05
			// component that the Build.Set calls below fill.
			var rig = StageRig.Create<Stage05>();
			var st = rig.Stage;
			var sb = rig.Behavior;
			Build.Set(st, "fadetime", 1f);
			Build.Set(st, "clearanima", true);

			// 空き地
			var lot = rig.Bg("外_空き地", "空き地", "", "坂");
			var tree = rig.BgObj("木", lot, st.OnTree);
			var branch = rig.Sprite("木の枝", tree.gameObject);
			var package = rig.Sprite("木のアイスの包み", tree.gameObject, false);
			// The beetle shares OnTree with the tree and starts inactive.
			var beetle = rig.BgObj("カブトムシ", lot, st.OnTree);
			beetle.gameObject.SetActive(false);
			var scarab = rig.BgObj("コガネムシ", lot, st.OnGetScarab);
			var weed = rig.BgObj("草むら", lot, st.OnWeed);
			// The Animator is added straight onto the weed's own object and handed to the stage as
			// weed_anima.
			Build.Set(st, "weed_anima", weed.gameObject.AddComponent<Animator>());

			// 坂
			var slope = rig.Bg("外_坂", "坂", "空き地", "庭");
			rig.BgObj("階段", slope, sb.OnBg03_Stairs);
			var stairschild = rig.BgObj("階段少年", slope, st.OnChilds);
			stairschild.gameObject.SetActive(false);
			var mantis = rig.BgObj("カマキリ", slope, st.OnGetMantis);

			// 庭
			var garden = rig.Bg("家_庭", "庭");
			rig.BgObj("門", garden, sb.OnBg02_Gate);
			var ladybug = rig.BgObj("テントウムシ", garden, st.OnGetLadybug);

			// 商店
			var shop = rig.Bg("外_商店", "商店", "坂");
			rig.BgObj("おばさん", shop, st.OnShopAunt);
			rig.BgObj("アイスボックス", shop, st.OnIceBox);
			Build.Set(st, "child", rig.Anim("子供", shop));

			// An empty leveltag makes this a background close-up rather than a place reached by
			// the arrows.
			var icebox = rig.Bg("", "商店のアイスボックス");
			var door = rig.BgObj("アイスボックスの扉", icebox, st.OnIceBoxDoor);
			Build.Set(st, "iccebox_anima", door.gameObject.AddComponent<Animator>());
			rig.BgObj("アイス", icebox, st.OnGetIce);

			// 虫相撲
			var ring = rig.Bg("", "虫相撲");
			Build.Set(st, "bugfaith_anima", rig.Anim("土俵", ring));
			var start = rig.Anim("はっけよい", ring);
			start.gameObject.SetActive(false);
			Build.Set(st, "bugfaith_startanima", start);
			Build.Set(st, "bugfaith_endspell", rig.Sprite("勝負あり", ring, false));

			// Bug order is shared by the ring sprites, the cage sprites and item.bugs, so each
			// index names the same bug in all three arrays.
			string[] bugs = { "テントウムシ", "カマキリ", "コガネムシ", "カブトムシ" };
			var fighters = new SpriteRenderer[4];
			for (int i = 0; i < 4; i++) fighters[i] = rig.Sprite("土俵の" + bugs[i], ring, false);

			// アイテムのアップ
			rig.Up("お小遣い");
			var ice = rig.Up("アイス棒");
			var ices = new UpObjEvent[4];
			string[] icestates = { "アイス（袋）", "アイス（開）", "当たり棒", "アイスの包み" };
			// The four ice states overlap on one 1x2 box at the origin, and only the bagged ice
			// starts active. Because x and y are given, the free-cell counter does not advance.
			for (int i = 0; i < 4; i++) {
				ices[i] = rig.UpObj(icestates[i], ice, st.OnIce, 0, 0, 1, 2);
				ices[i].gameObject.SetActive(i == 0);
			}
			var cage = rig.Up("虫かご");
			rig.UpObj("虫かご本体", cage, st.OnCage, 0, 0, 2, 2);
			var cagebugs = new SpriteRenderer[4];
			for (int i = 0; i < 4; i++) cagebugs[i] = rig.Sprite("かごの" + bugs[i], cage, false);

			// 虫かごのロック: 絵柄のダイヤル 1 つ（8 枚）と色の部分 2 つ（4 色）
			var locks = rig.Up("虫かごのロック");
			var dial = rig.Sprite("絵柄", locks);
			var marks = new Sprite[8];
			// The single picture dial cycles through eight faces, mark_0 to mark_7.
			for (int i = 0; i < marks.Length; i++) marks[i] = Build.Sprite("mark_" + i);
			var spritelock = Build.Add<SpriteLock>(locks, ("sprites", marks), ("dials", new[] { dial }));
			rig.UpObj("絵柄ボタン", locks, () => spritelock.OnButtonKey(0));
			var parts = new[] { rig.Sprite("色1", locks), rig.Sprite("色2", locks) };
			// Each of the two colour parts cycles through four colours, and button keys 0 and 1
			// pick the part.
			var colorlock = Build.Add<SpriteColorLock>(locks, ("colors", new[] { Color.white, Color.red, Color.green, Color.yellow }), ("renders", parts));
			rig.UpObj("色ボタン1", locks, () => colorlock.OnButtonKey(0));
			rig.UpObj("色ボタン2", locks, () => colorlock.OnButtonKey(1));

			// These are listed in the same bug order as the ring and cage sprites.
			Build.Set(st, "item.bugs", new[] { ladybug, mantis, scarab, beetle });
			Build.Set(st, "stairschild", stairschild);
			Build.Set(st, "upices", ices);
			Build.Set(st, "trees", new[] { branch, package });
			Build.Set(st, "cage_spritelock", spritelock);
			Build.Set(st, "cage_colorlock", colorlock);
			Build.Set(st, "cagebugs", cagebugs);
			Build.Set(st, "upbugfaiths", fighters);
		}
	}
}
