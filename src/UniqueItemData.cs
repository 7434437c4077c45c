/*
 * Holds one owned item instance and converts it to and from its packet form, including accessory
 * placement and two dyeing colors. FromPacket overwrites the fields from server data and decides
 * whether the item counts as customized. ToPacket sends a subset back and adds the custom block
 * only when that flag is set. The master item record is looked up lazily and cached until the item
 * id changes.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class UniqueItemData
	{
		public UniqueItemData()
		{
			// There are two color slots, each starting at the default color; FromPacket and
			// ToCustomBasePacket both keep to this length.
			this.dyeingColors = new Color32[2];
			for (int i = 0; i < this.dyeingColors.Length; i++)
			{
				this.dyeingColors[i] = CharacterCustom.ColorsDefaultColor;
			}
		}

		public ItemData GetItemData(MasterDatas masterDatas)
		{
			// Caches the master lookup; FromPacket clears the cache when itemId changes, so an old
			// record is not returned.
			if (this.itemData == null)
			{
				this.itemData = masterDatas.masterItemData.GetById(this.itemId);
			}
			return this.itemData;
		}

		public void FromPacket(ItemDataPacketParameter packet)
		{
			this.uniqueId = packet.itemUniqueId;
			if (this.itemId != packet.itemId)
			{
				this.itemData = null;
			}
			this.itemId = packet.itemId;
			this.stack = packet.itemStack;
			this.Exp = packet.Exp;
			this.overLimit = packet.LimitBreak;
			this.buildup = packet.buildup;
			this.obtainedTime = packet.obtainedTime.ticksOfUniversalTime;
			this.usedTime = packet.usedTime.ticksOfUniversalTime;
			// Only the first custom entry is read.
			if (packet.Custom.Length > 0)
			{
				ItemCustomBase itemCustomBase = packet.Custom[0];
				byte[] subColor = itemCustomBase.SubColor;
				// SubColor packs four bytes per color in r, g, b, a order, the layout
				// ToCustomBasePacket writes. 4 bytes fill one color and the second slot is reset
				// to default; 10 bytes fill both, and the last 2 bytes are ignored.
				int colorCount = Mathf.Min(subColor.Length / 4, this.dyeingColors.Length);
				this.accessoryPosition = new Vector3(itemCustomBase.Position.x, itemCustomBase.Position.y, itemCustomBase.Position.z);
				this.accessoryRotation = new Vector3(itemCustomBase.Rotation.x, itemCustomBase.Rotation.y, itemCustomBase.Rotation.z);
				this.accessoryScale = new Vector3(itemCustomBase.Scale.x, itemCustomBase.Scale.y, itemCustomBase.Scale.z);
				this.accessoryMirror = itemCustomBase.Mirror;
				// A missing standard position is read as None.
				this.accessoryStandardPosition = ((itemCustomBase.AccessoryStandardPosition == null) ? AccessoryStandardPositionType.None : itemCustomBase.AccessoryStandardPosition.Type);
				for (int i = 0; i < colorCount; i++)
				{
					int offset = i * 4;
					this.dyeingColors[i] = new Color32(subColor[0 + offset], subColor[1 + offset], subColor[2 + offset], subColor[3 + offset]);
				}
				for (int j = colorCount; j < this.dyeingColors.Length; j++)
				{
					this.dyeingColors[j] = CharacterCustom.ColorsDefaultColor;
				}
				this._customize = true;
			}
			else
			{
				// Without custom data the accessory goes back to identity placement and default
				// colors, so values from an earlier packet do not survive.
				this.accessoryPosition = Vector3.zero;
				this.accessoryRotation = Vector3.zero;
				this.accessoryScale = Vector3.one;
				this.accessoryMirror = false;
				this.accessoryStandardPosition = AccessoryStandardPositionType.None;
				for (int k = 0; k < this.dyeingColors.Length; k++)
				{
					this.dyeingColors[k] = CharacterCustom.ColorsDefaultColor;
				}
				this._customize = false;
			}
			if (packet.Slot != null)
			{
				this.itemSlotDatas = new ItemSlotData[packet.Slot.Length];
				for (int l = 0; l < this.itemSlotDatas.Length; l++)
				{
					ItemSlotData itemSlotData = new ItemSlotData();
					itemSlotData.FromPacket(packet.Slot[l]);
					this.itemSlotDatas[l] = itemSlotData;
				}
			}
			else
			{
				this.itemSlotDatas = null;
			}
			this.locked = packet.Locked;
		}

		public ItemDataPacketParameter ToPacket()
		{
			// Exp, overLimit, slots and the lock state are not written, and both times are sent as
			// newly constructed DateTimePacket objects, not the stored ticks.
			return new ItemDataPacketParameter
			{
				itemUniqueId = this.uniqueId,
				itemId = this.itemId,
				itemStack = this.stack,
				buildup = this.buildup,
				obtainedTime = new DateTimePacket(),
				usedTime = new DateTimePacket(),
				Custom = ((!this._customize) ? new ItemCustomBase[0] : new ItemCustomBase[]
				{
					this.ToCustomBasePacket()
				})
			};
		}


		public ItemCustomBase ToCustomBasePacket()
		{
			byte[] array = new byte[this.dyeingColors.Length * 4];
			for (int i = 0; i < this.dyeingColors.Length; i++)
			{
				int num = i * 4;
				Color32 color = this.dyeingColors[i];
				array[0 + num] = color.r;
				array[1 + num] = color.g;
				array[2 + num] = color.b;
				array[3 + num] = color.a;
			}
			return new ItemCustomBase(array, this.accessoryPosition, this.accessoryRotation, this.accessoryScale, this.accessoryMirror, this.accessoryStandardPosition);
		}

		public bool IsAcceAdjusted()
		{
			// True when position, rotation, scale or standard position differs from the reset
			// values FromPacket uses; mirroring is not considered.
			return this.accessoryPosition != Vector3.zero || this.accessoryRotation != Vector3.zero || this.accessoryScale != Vector3.one || this.accessoryStandardPosition != AccessoryStandardPositionType.None;
		}

		public void SetCustomize()
		{
			this._customize = true;
		}

		public bool IsCustomize()
		{
			return this._customize;
		}

		public bool IsAttachEquipSlot()
		{
			// A slot counts as attached only when its uniqueId is non-zero, and a null slot array
			// means nothing is attached.
			ItemSlotData[] array = this.itemSlotDatas;
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					ItemSlotData itemSlotData = array[i];
					if (itemSlotData.uniqueId != 0L)
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool IsAttachJobWeaponAbility()
		{
			return this.jobWeaponAbilities != null;
		}

		public long uniqueId;
		public int itemId;
		public int Exp;
		public int overLimit;
		public int buildup;
		public int stack;
		public Vector3 accessoryPosition;
		public Vector3 accessoryRotation;
		public Vector3 accessoryScale = Vector3.one;
		public Color32[] dyeingColors;
		public bool accessoryMirror;
		public AccessoryStandardPositionType accessoryStandardPosition;
		public long obtainedTime;
		public long usedTime;
		public ItemSlotData[] itemSlotDatas;
		public bool locked;
		public ItemData itemData;
		public int sortCacheData;
		/// <summary>
		/// Set by FromPacket or SetCustomize; decides whether ToPacket includes a custom block.
		/// </summary>
		private bool _customize;
		public JobWeaponAbilityParameter[] jobWeaponAbilities;
	}
}
