/*
 * Immutable pair of an item's icon sprite name and its tag, passed whole to ItemManager.ItemGet.
 */
namespace EscapeSystem {
	/// <summary>
	/// アイテムのアイコン名とタグ（セッションのキー・アップ画面のタグも兼ねる）。
	/// </summary>
	public class ItemInfo {
		public string SpriteName { get; private set; }
		public string UpObjTag { get; private set; }

		public ItemInfo(string spritename, string itemtag) {
			SpriteName = spritename;
			UpObjTag = itemtag;
		}
	}
}
