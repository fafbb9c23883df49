// Stage 4's scene: the shop (father, the delivery, the aunt, the wood), the slope (stairs down to the shop, the broken
// bridge), the garden and the living room (the parcel that the delivery leaves, the scissors, the toolbox with its
// three-dial lock and the hammer inside). The way round: living room -> rim -> garden -> gate -> slope -> stairs -> shop.
using EscapeSystem;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildStage04()
		{
			var rig = StageRig.Create<Stage04>();
			var st = rig.Stage;
			var sb = rig.Behavior;

			// 商店
			var shop = rig.Bg("外_商店", "商店", "坂");
			// Idle and working father share OnPapa; the working one starts inactive, and bgpapas
			// lists the idle one first.
			var papa = rig.BgObj("お父さん", shop, st.OnPapa);
			var papawork = rig.BgObj("作業中のお父さん", shop, st.OnPapa);
			papawork.gameObject.SetActive(false);
			var wood = rig.Sprite("木材の山", shop);
			rig.BgObj("おばちゃん", shop, st.OnShooAunt);
			// The delivery animator is disabled at build, so it does not play until it is enabled.
			var delivery = rig.Anim("宅配の人", shop);
			delivery.enabled = false;

			// 坂
			var slope = rig.Bg("外_坂", "坂", "", "庭");
			rig.BgObj("階段", slope, sb.OnBg03_Stairs);
			var bridge = rig.BgObj("橋", slope, () => sb.OnBgUpShow("坂の橋"));
			// Two hidden planks each in the slope view and in the close-up; bgbridges are children
			// of the bridge tap object, and bridges of the close-up.
			var bgbridges = new[] { rig.Sprite("橋の板1", bridge.gameObject, false), rig.Sprite("橋の板2", bridge.gameObject, false) };
			var bridgeup = rig.Bg("", "坂の橋");
			// The hole's tap area spans 3 by 1 across the bridge close-up and calls OnBridge.
			rig.BgObj("橋の穴", bridgeup, st.OnBridge, 0, 0, 3, 1);
			var bridges = new[] { rig.Sprite("アップの橋の板1", bridgeup, false), rig.Sprite("アップの橋の板2", bridgeup, false) };

			// 庭・居間
			var garden = rig.Bg("家_庭", "庭", "居間");
			rig.BgObj("門", garden, sb.OnBg02_Gate);
			var room = rig.Bg("家_居間", "居間");
			rig.BgObj("庭先", room, sb.OnBg01_Rimside);
			var cardboard = rig.BgObj("ダンボール", room, st.OnCardboard);
			// The parcel starts inactive; its two open-lid sprites are hidden children of it, so
			// they can show only once the parcel is active.
			cardboard.gameObject.SetActive(false);
			var cardboardlids = new[] { rig.Sprite("開いたダンボール1", cardboard.gameObject, false), rig.Sprite("開いたダンボール2", cardboard.gameObject, false) };
			var scissors = rig.BgObj("棚のハサミ", room, st.OnGetScissors);
			rig.BgObj("工具箱", room, () => sb.OnBgUpShow("居間の工具箱"));

			// 居間の工具箱（アップ）と鍵
			var toolbox = rig.Bg("", "居間の工具箱");
			// The closed and open lids share OnToolbox; the open one starts inactive.
			var lidclosed = rig.BgObj("工具箱のふた", toolbox, st.OnToolbox, 0, 0, 2, 1);
			var lidopen = rig.BgObj("開いた工具箱のふた", toolbox, st.OnToolbox, 0, 1.2f, 2, 0.6f);
			lidopen.gameObject.SetActive(false);
			// The hammer is a child of the open lid, so it can be neither seen nor tapped while
			// that lid is inactive.
			var hammer = rig.BgObj("工具箱のトンカチ", lidopen.gameObject, st.OnGetTools, 0, -1.2f, 1, 0.6f);
			// The open lock comes first and starts hidden; the closed lock comes second and is
			// shown.
			var locks = new[] { rig.Sprite("開いた錠", toolbox, false), rig.Sprite("閉じた錠", toolbox) };
			var lockup = rig.Bg("", "居間の工具箱の鍵");
			var diallock = lockup.AddComponent<SpriteLock>();
			var digits = new Sprite[10];
			// digits[i] is the sprite for the digit i (0 to 9), shared by all three dials.
			for (int i = 0; i < digits.Length; i++) digits[i] = Build.Sprite("数字" + i);
			var dials = new SpriteRenderer[3];
			for (int i = 0; i < dials.Length; i++) {
				// n copies i so each dial's lambda passes its own index to OnButtonKey; the dials
				// sit at x -1.2, 0 and 1.2.
				int n = i;
				dials[i] = rig.BgObj("ダイヤル" + (i + 1), lockup, () => diallock.OnButtonKey(n), -1.2f + i * 1.2f, 0, 1, 1).GetComponent<SpriteRenderer>();
			}
			Build.Set(diallock, "sprites", digits);
			Build.Set(diallock, "dials", dials);

			// アイテムのアップ
			foreach (var tag in new[] { "ハサミ", "トンカチ", "おすそ分け", "木材", "お小遣い" }) rig.Up(tag);

			Build.Set(st, "item.scissors", scissors);
			Build.Set(st, "item.tool", hammer);
			Build.Set(st, "bgdelivery", delivery);
			Build.Set(st, "bgcardboard", cardboard);
			Build.Set(st, "cardboard_lids", cardboardlids);
			Build.Set(st, "toolbox_lids", new[] { lidclosed, lidopen });
			Build.Set(st, "toolbox_lock", diallock);
			Build.Set(st, "tollboxlocks", locks);
			Build.Set(st, "bgpapas", new[] { papa, papawork });
			Build.Set(st, "bgwood", wood);
			Build.Set(st, "bridges", bridges);
			Build.Set(st, "bgbridges", bgbridges);
		}
	}
}
