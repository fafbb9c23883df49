// Stage 6's scene: the copse (scoops, the dirt over the buried box, the bush with its insects, the girl and the
// father), the vacant lot behind it (the mother, the gym card) and the pig mosquito-coil close-up; the close-ups of the
// items, the box's lid and the box's colour lock (three parts).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using EscapeSystem;

namespace Host
{
	public static partial class Scenes
	{
		// A fade of sprites, off until Play (as in the scene); its end calls onFinish.
		static SpriteGroupTweenAlpha Tween(GameObject g, UnityAction onFinish, float from, float to, Collider2D coll, params SpriteRenderer[] sprites)
		{
			var tween = Build.Add<SpriteGroupTweenAlpha>(g, ("_from", from), ("_to", to), ("coll", coll), ("tween_groups", sprites), ("OnFinish", new UnityEvent()));
			tween.OnFinish.AddListener(onFinish);
			tween.enabled = false;
			return tween;
		}

		static void BuildStage06()
		{
			var rig = StageRig.Create<Stage06>();
			var st = rig.Stage;
			var sb = rig.Behavior;
			Build.Set(st, "fadetime", 1f);
			Build.Set(st, "clearanima", true);

			// 雑木林
			var copse = rig.Bg("外_雑木林", "雑木林", "", "", "空き地");
			var scoops = new[] { rig.BgObj("スコップ", copse, st.OnGetScoop) };
			var dirtspot = rig.BgObj("土", copse, st.OnUseScoop);
			var dirt = Tween(dirtspot.gameObject, st.DirtTweenFinish, 1, 0, null, rig.Sprite("土の山", dirtspot.gameObject));
			dirt.OnFinish.AddListener(() => dirtspot.IsColl = false);	// dug out: the box under it takes the taps
			var toybox = rig.BgObj("埋まった箱", copse, st.OnGetToyBox);
			toybox.transform.position = dirtspot.transform.position + Vector3.forward;	// buried under the dirt
			rig.BgObj("藪", copse, st.OnBush);
			var insects = new[] { Build.Obj("虫1", copse).AddComponent<ParticleSystem>(), Build.Obj("虫2", copse).AddComponent<ParticleSystem>() };
			foreach (var insect in insects) insect.Play();
			rig.BgObj("女の子", copse, st.OnGirl);
			rig.BgObj("お父さん", copse, st.OnPapa);

			// 空き地
			var lot = rig.Bg("外_空き地", "空き地");
			rig.BgObj("金網", lot, sb.OnBg05_WireMesh);
			rig.BgObj("お母さん", lot, st.OnMama);
			var card = rig.BgObj("体操カード", lot, st.OnGetCard);

			var coilup = rig.Bg("", "豚さん蚊取り器");
			var coil = Tween(coilup, st.MosquitoTweenFinish, 0, 1, null, rig.Sprite("煙1", coilup), rig.Sprite("煙2", coilup));

			// アイテムのアップ
			rig.Up("スコップ");
			var box = rig.Up("宝箱");
			var lidclosed = rig.UpObj("閉じたフタ", box, st.OnToyBox, 0, 0, 2, 2);
			var lidopen = rig.UpObj("開いたフタ", box, st.OnToyBox, 0, 1.5f, 2, 0.6f);
			lidopen.gameObject.SetActive(false);
			rig.UpObj("赤いビー玉", lidopen.gameObject, st.OnGetRedBall, 0, -1.5f);
			var cardup = rig.Up("体操カード");
			var front = rig.UpObj("カードの表", cardup, st.OnCard, 0, 0, 2, 3);
			var back = rig.UpObj("カードの裏", cardup, st.OnCard, 0, 0, 2, 3);
			back.gameObject.SetActive(false);
			foreach (var tag in new[] { "ビー玉(赤)", "メモ", "蚊取り線香", "虫除けスプレー" }) rig.Up(tag);

			// 宝箱のロック: 色の部分 3 つ（5 色）
			var locks = rig.Up("宝箱のロック");
			var parts = new SpriteRenderer[3];
			for (int i = 0; i < 3; i++) parts[i] = rig.Sprite("箱の色" + (i + 1), locks);
			var colorlock = Build.Add<SpriteColorLock>(locks, ("colors", new[] { Color.white, Color.red, Color.green, Color.yellow, Color.black }), ("renders", parts));
			for (int i = 0; i < 3; i++) {
				int part = i;
				rig.UpObj("箱の色ボタン" + (i + 1), locks, () => colorlock.OnButtonKey(part));
			}

			Build.Set(st, "item.scoops", scoops);
			Build.Set(st, "item.toybox", toybox);
			Build.Set(st, "item.card", card);
			Build.Set(st, "dirt", dirt);
			Build.Set(st, "toybox_lock", colorlock);
			Build.Set(st, "toybox_lids", new[] { lidclosed, lidopen });
			Build.Set(st, "upcards", new[] { front, back });
			Build.Set(st, "mosquitocoil", coil);
			Build.Set(st, "insects", insects);
		}
	}
}
