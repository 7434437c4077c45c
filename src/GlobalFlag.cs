/*
 * Integer indexes of global game flags: 0 to 10 name menus that can be enabled, 11 marks a
 * tutorial as cleared, and 43, 44, 224 and 225 name event flags. The values are plain indexes, not
 * bit masks, so they cannot be combined with |, and the gaps leave the numbering sparse.
 */
namespace Briletro
{
	//--- global_flag.enu
	public static class GlobalFlag
	{
		public const int PresentMenuEnabled = 0;
		public const int SkillDeckMenuEnabled = 1;
		public const int SoloOrMultiMenuEnabled = 2;
		public const int PartnerMenuEnabled = 3;
		public const int QuestMenuEnabled = 4;
		public const int ItemSynthesisMenuEnabled = 5;
		public const int EquipMenuEnabled = 6;
		public const int WorldMapMenuEnabled = 7;
		public const int ConfigMenuEnabled = 8;
		public const int AvatarMenuEnabled = 9;
		public const int SubEquipMenuEnabled = 10;
		/// <summary>フレンドタグ完了判定</summary>
		public const int FriendTutorialClearEnabled = 11;
		/// <summary>ボス演出が全て終わり、BossBattleMapへWarpする時に、ONになった時はfieldマップへWarpをし、真っ暗な中を見せる</summary>
		public const int AreaBossEnterField	= 43;

		/// <summary>難易度解放物語を見た事を記録する為のGflag。</summary>
		public const int DungeonRewardReset = 44;   
        /// <summary>クラスウェポン成長クエスト</summary>
        public const int JobWeaponBuildupQuestReset = 224;
        /// <summary>クラスウェポン覚醒クエスト</summary>
        public const int JobWeaponAwakeQuestEnabled = 225;
	} // class GlobalFlag
} // namespace Briletro
