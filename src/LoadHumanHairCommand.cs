namespace Briletro
{
	/// <summary>
	/// Swaps one hair layer (hair, front, back, ears and tail) of a loaded human, undyed.
	/// </summary>
	public class LoadHumanHairCommand : LoadHumanArmorCommand
	{
		public LoadHumanHairCommand(Character chara, int id, BodyPartsType partsType, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, partsType, null, characterLoader, masterDatas)
		{
		}
	}
}
