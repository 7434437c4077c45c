/*
 * Adds a message string with its ServerMessageType and an end time in ticks.
 */
namespace Briletro
{
	public interface IServerMessage
	{
		void AddServerMessage(string message, ServerMessageType serverMessageType, long showEndTicks);
	}
}
