namespace Briletro
{
	/// <summary>
	/// キャラクター1人 (プレイヤーまたはパートナー) のデータ
	/// </summary>
	public class CharacterData
	{
		public int id;
		public string name = string.Empty;
		//! 好感度
		public int favorability;
		public CharacterStatus status = new CharacterStatus();
		public CharacterInventory inventory = new CharacterInventory();
	
		// models: 見た目 (ヒューマンアバター)
		public HumanAvatarData humanAvatar = new HumanAvatarData();
	}
}
