using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// アバター更新のユーティリティ
	/// </summary>
	public static partial class UpdateAvatarUtil
	{
		/// <summary>
		/// Readies a human avatar that comes from the master data (an NPC's or a coordinate's): such
		/// an avatar carries no dyeing, so each worn top, bottom and head takes the default sub
		/// colours of its armor record (subColorIds through the colour palette). A slot without a
		/// record, or an id without a palette entry, keeps its colour.
		/// </summary>
		public static void ModifyHumanAvatar(HumanAvatarData humanAvatar, MasterDatas masterDatas)
		{
			if (humanAvatar == null) {
				return;
			}
			SetDefaultSubColors(masterDatas.masterAvatarArmorData.GetById(humanAvatar.topId), humanAvatar.topSubColors, masterDatas);
			SetDefaultSubColors(masterDatas.masterAvatarBottomData.GetById(humanAvatar.bottomId), humanAvatar.bottomSubColors, masterDatas);
			SetDefaultSubColors(masterDatas.masterAvatarArmorData.GetById(humanAvatar.headId), humanAvatar.headSubColors, masterDatas);
		}

		private static void SetDefaultSubColors(AvatarArmorData armorData, Color[] subColors, MasterDatas masterDatas)
		{
			if (armorData == null || armorData.subColorIds == null) {
				return;
			}
			for (int i = 0; i < subColors.Length && i < armorData.subColorIds.Length; i++) {
				ColorPaletteData palette = masterDatas.masterColorPaletteData.GetById(armorData.subColorIds[i]);
				if (palette != null) {
					subColors[i] = palette.color;
				}
			}
		}
	}
	//! status: what the status menu asks of an item's look.
	public static partial class UpdateAvatarUtil
	{
		/// <summary>
		/// アバターとしての種類 of an item, from its category: weapons and shields, head gear, tops
		/// (and the one-piece sets), bottoms, accessories; None for what is not worn.
		/// </summary>
		public static UpdateAvatar.AvatarDataCategory GetAvatarCategory(ItemData itemData)
		{
			ItemCategory category = itemData.itemCategory;
			if ((category >= ItemCategory.Sword && category <= ItemCategory.DualWeapon) || category == ItemCategory.Shield)
			{
				return UpdateAvatar.AvatarDataCategory.Weapon;
			}
			switch (category)
			{
			case ItemCategory.HalfHelm:
			case ItemCategory.FullFace:
			case ItemCategory.Helm:
			case ItemCategory.HeadAccessory:
				return UpdateAvatar.AvatarDataCategory.Head;
			case ItemCategory.Top:
			case ItemCategory.Body:
			case ItemCategory.Set:
			case ItemCategory.FullSet:
			case ItemCategory.Suits:
			case ItemCategory.Hands:
				return UpdateAvatar.AvatarDataCategory.Top;
			case ItemCategory.Bottom:
				return UpdateAvatar.AvatarDataCategory.Bottom;
			case ItemCategory.Accessory:
				return UpdateAvatar.AvatarDataCategory.Accessory;
			}
			return UpdateAvatar.AvatarDataCategory.None;
		}

		/// <summary>
		/// 既定の染色色: the colour palette id of one sub colour of the item's look (the armor or
		/// bottom record of its display id); 0 where the look has none.
		/// </summary>
		public static int GetAvatarColorId(ItemData itemData, int displayId, MasterDatas masterDatas, int subColorIndex)
		{
			AvatarArmorData armorData = null;
			switch (GetAvatarCategory(itemData))
			{
			case UpdateAvatar.AvatarDataCategory.Top:
			case UpdateAvatar.AvatarDataCategory.Head:
				armorData = masterDatas.masterAvatarArmorData.GetById(displayId);
				break;
			case UpdateAvatar.AvatarDataCategory.Bottom:
				armorData = masterDatas.masterAvatarBottomData.GetById(displayId);
				break;
			}
			if (armorData == null || armorData.subColorIds == null || subColorIndex < 0 || subColorIndex >= armorData.subColorIds.Length)
			{
				return 0;
			}
			return armorData.subColorIds[subColorIndex];
		}
	}
}
