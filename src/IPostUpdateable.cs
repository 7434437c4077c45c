/*
 * Declares one parameterless method, PostUpdate, for objects updated after the main update.
 */
namespace Briletro
{
	public interface IPostUpdateable
	{
		void PostUpdate();
	}
}
