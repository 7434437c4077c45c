/*
 * Holds one item master record, found by its id, and answers questions about it from three fields:
 * flags bits mark stacking, avatar and dresser use, itemCategory ranges sort items into weapons,
 * armour, alchemy materials and housing, and equipFlags bits decide which equip slot an item takes
 * and whether two items overlap.
 */
namespace Briletro
{
	/// <summary>
	/// アイテムマスタの1件
	/// </summary>
	public class ItemData : IdData
	{
		public string name;
		public string explanation;
		public ItemCategory itemCategory;
		public int rareRank;
		public ItemFlag flags;
		public ItemEquipFlag equipFlags;
		public ElementalType elementalType;
		public MaterialCategory materialCategory;
		public int maleEquipDisplayId;
		public int femaleEquipDisplayId;
		public int gainExp;
		public int equipLevelupId;

		public bool IsStack()
		{
			return (this.flags & ItemFlag.StackEnabled) != 0;
		}

		public bool IsAvatar()
		{
			return (this.flags & ItemFlag.AvatarEnabled) != 0;
		}

		public bool IsDresser()
		{
			return (this.flags & ItemFlag.DresserEnabled) != 0;
		}

		//! 武器 (ItemCategory 101-114)
		public bool IsWeapon()
		{
			return ItemCategory.Sword <= this.itemCategory && this.itemCategory <= ItemCategory.DualWeapon;
		}

		//! 防具 (ItemCategory 200-250)
		public bool IsArmor()
		{
			return ItemCategory.Top <= this.itemCategory && this.itemCategory <= ItemCategory.Accessory;
		}

		//! 錬金素材 (ItemCategory 21-31)
		public bool IsAlchemyMaterial()
		{
			return ItemCategory.Alchemy01Bone <= this.itemCategory && this.itemCategory <= ItemCategory.Alchemy11Other;
		}

		//! ハウジング (建材・家具・設計図)
		public bool IsHousing()
		{
			return ItemCategory.BuildingMaterial <= this.itemCategory && this.itemCategory <= ItemCategory.RoomBlueprint;
		}

		public bool IsEquipSlotCore()
		{
			return this.itemCategory == ItemCategory.EquipSlotCore;
		}

		//! バッグにしまう事が出来るもの (ハウジング用品は部屋にしまう)
		public bool IsShownInItemBag()
		{
			// Weapons, armour and everything else outside the housing category range count as bag
			// items.
			return !IsHousing();
		}

		//! 性別ごとの見た目ID
		public int GetEquipDisplayId(GenderType gender)
		{
			// Any gender other than Female gets the male display id.
			return (gender == GenderType.Female) ? this.femaleEquipDisplayId : this.maleEquipDisplayId;
		}

		//! 装備する部位が重なるか
		public bool IsConflictParts(ItemData itemData)
		{
			// Items conflict when they share any equip bit: if both set Head, the AND is nonzero;
			// an item with no equip bits conflicts with nothing.
			return (this.equipFlags & itemData.equipFlags) != 0;
		}

		//! 装備部位 (None: 装備品でない)
		public EquipsIndex GetEquipIndex()
		{
			// The checks run in a fixed order and the first set bit wins, so an item flagged for
			// both arms maps to MainWeapon.
			if ((this.equipFlags & ItemEquipFlag.RightArm) != 0)
			{
				return EquipsIndex.MainWeapon;
			}
			if ((this.equipFlags & ItemEquipFlag.LeftArm) != 0)
			{
				return EquipsIndex.SubWeapon;
			}
			if ((this.equipFlags & ItemEquipFlag.Head) != 0)
			{
				return EquipsIndex.Head;
			}
			if ((this.equipFlags & ItemEquipFlag.Top) != 0)
			{
				return EquipsIndex.Top;
			}
			if ((this.equipFlags & ItemEquipFlag.Bottom) != 0)
			{
				return EquipsIndex.Bottom;
			}
			if ((this.equipFlags & ItemEquipFlag.Accessory) != 0)
			{
				// Accessories always map to the first accessory slot here.
				return EquipsIndex.Accessory1;
			}
			return EquipsIndex.None;
		}

		// shop: read by the lottery/gacha reward rows and the partner build-up filter; the item
		// master does not carry them yet, so they keep their defaults.
		//! 覚醒種別
		public ItemAwakenType awakenType;
		//! 使用時の効果
		public ItemEffectInfo[] itemEffects = new ItemEffectInfo[0];
	}
}
