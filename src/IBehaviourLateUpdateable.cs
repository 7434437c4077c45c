/*
 * Declares one parameterless method, BehaviourLateUpdate, for objects updated late.
 */
namespace Briletro
{
	public interface IBehaviourLateUpdateable
	{
		void BehaviourLateUpdate();
	}
}
