/*
 * Status menu state: Start, Update and End, a character change and a query for whether it can be
 * controlled.
 */
namespace Briletro
{
	public interface IStatusMenuState
	{
		void Start();
		void Update();
		void End();
		void ChangeCharacter();
		bool IsControllable();
	}
}
