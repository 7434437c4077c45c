using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// A character's shadow kept by the CharacterShadowManager: it takes a slot of the manager's
	/// pooled shadow objects (Initialization), follows the character (Update) and gives the slot
	/// back (Finalization).
	/// </summary>
	public abstract class CharacterShadowBase
	{
		public Character character;

		public abstract bool IsUsed();

		public abstract void Initialization(UnityEngine.GameObject[] list, List<int> free);

		public abstract void Finalization(List<int> free);

		public abstract void Update();

		public abstract void SetVisible(bool b);
	}
}
