/*
 * A looping animation advanced by a single update that takes a float t.
 */
namespace Briletro
{
	public interface IUIAnimationLoop
	{
		void UpdateLoopAnimation(float t);
	}
}
