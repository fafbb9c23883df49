// Stage 7's scene: the shrine (cobweb, dirty offering, rice-ball dish spot, vase, cloth, dirty dish and the torii), the copse (the
// river, the flower, the bush to the shrine, the ladder with its rope, the girl and the children who come after the
// marble), the vacant lot and the slope on the way to the shop (the aunt, the broom, the rice ball); the item close-ups
// with the ramune (cap, opener, bottle).
using UnityEngine;
using UnityEngine.SceneManagement;
using EscapeSystem;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildStage07()
		{
			var rig = StageRig.Create<Stage07>();
			var st = rig.Stage;
			var sb = rig.Behavior;
			Build.Set(st, "fadetime", 1f);
			Build.Set(st, "clearanima", true);

			// お堂
			var shrine = rig.Bg("外_お堂", "お堂", "", "", "雑木林");
			var cloths = new[] { rig.BgObj("雑巾", shrine, st.OnGetCloth) };
			var dish = rig.BgObj("汚れた皿", shrine, st.OnGetDirtyDish);
			var web = rig.BgObj("蜘蛛の巣", shrine, null);
			var webcoll = web.GetComponent<Collider2D>();
			web.OnUp.AddListener(() => st.OnUseBloom(webcoll));
			var spiderweb = Tween(web.gameObject, st.SpiderWebTweenFinish, 1, 0, null, web.GetComponent<SpriteRenderer>());
			var offering = rig.BgObj("お供えの汚れ", shrine, st.OnUseCloth);
			var offeringdirt = Tween(offering.gameObject, st.OfferingDirtTweenFinish, 1, 0, null, offering.GetComponent<SpriteRenderer>());
			var riceballdish = rig.BgObj("お供えの皿", shrine, st.OnRiceBallDish);
			riceballdish.IsRender = false;
			riceballdish.gameObject.SetActive(false);
			var vase = rig.BgObj("花瓶", shrine, st.OnUseFlower);
			vase.IsRender = false;
			rig.BgObj("鳥居", shrine, sb.OnBg07_Torii);
			rig.Bg("", "お堂の鳥居");
			var hallparts = new[] { rig.Sprite("お供えのおにぎり", shrine, false), rig.Sprite("花瓶の花", shrine, false) };

			// 雑木林
			var copse = rig.Bg("外_雑木林", "雑木林", "", "", "空き地");
			rig.BgObj("川", copse, st.OnRiver);
			var flower = rig.BgObj("花", copse, st.OnGetFlower);
			rig.BgObj("藪", copse, sb.OnBg06_Bush);
			rig.BgObj("はしご", copse, st.OnUseRope);
			var bgrope = rig.Sprite("はしごのロープ", copse, false);
			var rope = rig.BgObj("ロープ", copse, st.OnGetRope);
			rope.IsColl = false;
			rig.BgObj("少女", copse, st.OnGirl);
			var boys = rig.BgObj("少年たち", copse, st.OnBoy);
			boys.gameObject.SetActive(false);

			// 空き地・坂・商店
			var lot = rig.Bg("外_空き地", "空き地", "", "坂");
			rig.BgObj("金網", lot, sb.OnBg05_WireMesh);
			var slope = rig.Bg("外_坂", "坂", "空き地");
			rig.BgObj("階段", slope, sb.OnBg03_Stairs);
			var shop = rig.Bg("外_商店", "商店", "坂");
			rig.BgObj("おばさん", shop, st.OnShopAunt);
			var bloom = rig.BgObj("箒", shop, st.OnGetBloom);
			var riceball = rig.BgObj("おにぎり", shop, st.OnRiceBall);

			// アイテムのアップ
			foreach (var tag in new[] { "雑巾", "濡れた雑巾", "汚れた皿", "綺麗な皿", "おにぎり皿", "花", "箒", "玉抜き", "ビー玉(青)", "ロープ" }) rig.Up(tag);
			var ramune = rig.Up("ラムネ");
			var ramunecap = rig.UpObj("ラムネの包み", ramune, st.OnRamuneRelease, 0, 1.5f, 1, 1);
			var opener = rig.UpObj("ラムネの玉抜き", ramune, st.OnGetOpener, 0, 1.5f, 0.6f, 0.6f);
			opener.IsColl = false;
			var bottle = rig.UpObj("ラムネの瓶", ramune, st.OnUseOpener, 0, -0.5f, 1, 2);
			bottle.IsColl = false;
			Build.Set(st, "ramune_anima", bottle.gameObject.AddComponent<Animator>());

			Build.Set(st, "item.cloths", cloths);
			Build.Set(st, "item.dish", dish);
			Build.Set(st, "item.flower", flower);
			Build.Set(st, "item.riceball", riceball);
			Build.Set(st, "item.bloom", bloom);
			Build.Set(st, "item.opener", opener);
			Build.Set(st, "item.rope", rope);
			Build.Set(st, "spiderweb", spiderweb);
			Build.Set(st, "offeringdirt", offeringdirt);
			Build.Set(st, "bghallparts", hallparts);
			Build.Set(st, "riceballdish", riceballdish);
			Build.Set(st, "flower", vase);
			Build.Set(st, "ramuneparts", new[] { ramunecap, bottle });
			Build.Set(st, "bgboys", boys);
			Build.Set(st, "bgrope", bgrope);
		}
	}
}
