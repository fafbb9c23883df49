using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// Item box: one icon slot per held item in the order got; a tap on an icon opens that item's
	/// close-up. Items past the last slot are kept and shown when earlier ones are removed.
	/// </summary>
	public class UIItemBox : MonoBehaviour, IUIObject
	{
		[SerializeField]
		List<UISprite> slots;
		[SerializeField]
		List<UISprite> frames;

		class Item
		{
			public string tag;
			public string spritename;
			public bool isframe;
		}

		BaseGameManager manager;
		List<Item> items = new List<Item>();

		public void Init(BaseGameManager _manager)
		{
			manager = _manager;
			items.Clear();
			ItemBoxUpdate();
		}

		public void Add(string itemtag, string spritename)
		{
			items.Add(new Item { tag = itemtag, spritename = spritename });
			ItemBoxUpdate();
		}

		public void Remove(string itemtag)
		{
			items.RemoveAll(item => item.tag == itemtag);
			ItemBoxUpdate();
		}

		public void SetSprite(string itemtag, string spritename)
		{
			items.FindAll(item => item.tag == itemtag).ForEach(item => item.spritename = spritename);
			ItemBoxUpdate();
		}

		/// <summary>
		/// Marks the item as used; it keeps its slot with a frame until it is removed.
		/// </summary>
		public void SetFrame(string itemtag)
		{
			items.FindAll(item => item.tag == itemtag).ForEach(item => item.isframe = true);
			ItemBoxUpdate();
		}

		/// <summary>
		/// Tap on the icon in slot index (0 = first slot); an empty slot does nothing.
		/// </summary>
		public void OnItem(int index)
		{
			if (index < 0 || index >= items.Count || index >= slots.Count) return;
			manager.GetUpScreen.Show(items[index].tag);
		}

		void ItemBoxUpdate()
		{
			for (int i = 0; i < slots.Count; i++)
			{
				bool isitem = i < items.Count;
				slots[i].spriteName = isitem ? items[i].spritename : string.Empty;
				slots[i].SetActive(isitem);
				frames[i].SetActive(isitem && items[i].isframe);
			}
		}
	}
}
