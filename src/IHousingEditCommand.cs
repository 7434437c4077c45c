/*
 * A housing edit operation that can be invoked, undone and redone.
 */
namespace Briletro
{
	public interface IHousingEditCommand
	{
		void Invoke();

		void Undo();

		void Redo();
	}
}
