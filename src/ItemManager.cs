/*
 * Tracks held items through Session flags keyed by item tag and mirrors them in the toolbar's item
 * box. Getting an item adds an icon only when its flag was false. Using an item removes the icon
 * only when its flag was true. This keeps the box and the flags in step.
 */
using UnityEngine;

namespace EscapeSystem {
	/// <summary>
	/// 持ち物。持っている間はアイテムのタグでセッションが true になり、ツールバーのアイテム欄に並ぶ。
	/// </summary>
	public class ItemManager : MonoBehaviour {
		BaseGameManager manager;

		public void Init(BaseGameManager manager) {
			this.manager = manager;
		}

		// isse: 入手音を鳴らす（まとめて入手する時は最初だけ）
		public void ItemGet(string texname, string itemtag, bool isse) {
			if (isse) AudioController.Play("item_up");
			// Getting an item that is already held adds no second icon.
			if (!Session.GetBool(itemtag)) manager.GetToolBar.ItemBox.Add(itemtag, texname);
			Session.SetBool(itemtag, true);
		}

		public void ItemGet(ItemInfo info, bool isse) {
			ItemGet(info.SpriteName, info.UpObjTag, isse);
		}

		// 一時的に手放したものを戻す
		public void ItemTempGet(ItemInfo info, bool isse) {
			ItemGet(info, isse);
		}

		// 一時的に手放す（ItemTempGet で戻る）
		public void ItemTempUsed(string itemtag) {
			ItemUsed(itemtag);
		}

		// 使い切る。持っていないものは何もしない
		public void ItemUsed(params string[] itemtags) {
			// For example, ItemUsed("a", "b") with only "a" held clears "a" and skips "b".
			for (int i = 0; i < itemtags.Length; i++) {
				if (!Session.GetBool(itemtags[i])) continue;
				Session.SetBool(itemtags[i], false);
				manager.GetToolBar.ItemBox.Remove(itemtags[i]);
			}
		}

		public void ItemTexChange(string texname, string itemtag) {
			manager.GetToolBar.ItemBox.SetSprite(itemtag, texname);
		}

		// 持ったまま使用済みの枠を付ける
		public void ItemUsedToFrame(string itemtag) {
			manager.GetToolBar.ItemBox.SetFrame(itemtag);
		}
	}
}
