/*
 * A close animation: a start call, then updates driven by a float t, with no end call.
 */
namespace Briletro
{
	public interface IUIAnimationClose
	{
		void StartCloseAnimation();

		void UpdateCloseAnimation(float t);
	}
}
