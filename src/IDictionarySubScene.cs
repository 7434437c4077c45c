/*
 * Extends IScene with a Start that takes the field, character, loader, master data, save data and
 * UI creator, plus a bool ForceRelease.
 */
namespace Briletro
{
	public interface IDictionarySubScene : IScene
	{
		bool ForceRelease();

		void Start(FieldContext fieldContext, CharacterManager characterManager, CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData, LegacyUICreator uiCreator);
	}
}
