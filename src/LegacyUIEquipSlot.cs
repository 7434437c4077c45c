using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// The jewel slots of an item: one frame per slot, filled where a jewel is attached
	/// (ItemSlotData.uniqueId != 0). Its images are direct children of the parent, in order, so a
	/// cloned row finds them by child index (Duplicate). UpdateSlot(null) hides every slot.
	/// </summary>
	public class LegacyUIEquipSlot
	{
		private const int SlotMax = 3;
		private const float SlotSize = 24.0f;
		private LegacyUIRawImage[] _slots = new LegacyUIRawImage[SlotMax];

		public void CreateObjects(Transform parent, LegacyUICreator uiCreator)
		{
			Object commonUIResource = UIResource.getResource(UIPreset.GetCommonTexture());
			for (int i = 0; i < SlotMax; i++)
			{
				_slots[i] = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
				_slots[i].SetParent(parent);
				_slots[i].SetImage(commonUIResource);
				_slots[i].SetSize(SlotSize, SlotSize);
				_slots[i].SetActive(false);
			}
		}

		public void Duplicate(Transform trans, ref int count)
		{
			for (int i = 0; i < SlotMax; i++)
			{
				_slots[i] = new LegacyUIRawImage(trans.GetChild(count++).GetComponent<RawImage>());
			}
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			foreach (LegacyUIRawImage slot in _slots)
			{
				slot.SetAnchor(anchor);
			}
		}

		public void SetPosition(float x, float y)
		{
			for (int i = 0; i < SlotMax; i++)
			{
				_slots[i].SetPosition(x + i * SlotSize, y);
			}
		}

		public void UpdateSlot(ItemSlotData[] slotDatas)
		{
			for (int i = 0; i < SlotMax; i++)
			{
				bool exists = slotDatas != null && i < slotDatas.Length;
				_slots[i].SetActive(exists);
				if (exists)
				{
					_slots[i].SetAlphaColor(slotDatas[i].uniqueId != 0 ? 1.0f : 0.3f);
				}
			}
		}

		public void SetColor(Color color)
		{
			foreach (LegacyUIRawImage slot in _slots)
			{
				slot.SetColor(color);
			}
		}
	}
}
