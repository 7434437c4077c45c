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
}
