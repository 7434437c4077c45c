/*
 * An asset request that is polled by a bool-returning Update, reports a float progress and can be
 * cancelled.
 */
namespace Briletro
{
	public interface IAssetRequestAsync
	{
		bool Update();

		float GetProgress();

		void Cancel();
	}
}
