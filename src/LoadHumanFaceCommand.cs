namespace Briletro
{
	/// <summary>
	/// Swaps the face of a loaded human (LoadHumanArmorCommand on the face slot, undyed).
	/// </summary>
	public class LoadHumanFaceCommand : LoadHumanArmorCommand
	{
		public LoadHumanFaceCommand(Character chara, int id, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, BodyPartsType.Face, null, characterLoader, masterDatas)
		{
		}
	}
}
