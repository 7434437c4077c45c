/*
 * Declares a bool-returning handler for received GroupFinderEvent packets.
 */
namespace Briletro
{
	public interface IGroupFinderEventReceiver
	{
		bool OnRecvGroupFinderEvent(GroupFinderEvent packet);
	}
}
