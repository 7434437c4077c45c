/*
 * An open animation: a start call, updates driven by a float t, and an end call.
 */
namespace Briletro
{
	public interface IUIAnimationOpen
	{
		void StartOpenAnimation();

		void UpdateOpenAnimation(float t);

		void EndOpenAnimation();
	}
}
