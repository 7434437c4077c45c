/*
 * Declares one parameterless method, BehaviourUpdate, for objects that take update calls.
 */
namespace Briletro
{
	public interface IBehaviourUpdateable
	{
		void BehaviourUpdate();
	}
}
