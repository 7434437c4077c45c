/*
 * An asynchronous request that is polled through one bool-returning Update.
 */
namespace Briletro
{
	public interface IRequestAsync
	{
		bool Update();
	}
}
