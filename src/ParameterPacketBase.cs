namespace Briletro
{
	/// <summary>
	/// Base type for a parameter record nested in an event or request (tag ParameterPacket). A
	/// record has the same shape as an event: a code byte (RequestCode.Parameter when written), a
	/// parameter count, then code/value pairs.
	/// </summary>
	public abstract class ParameterPacketBase
	{
		public abstract void Read(NetworkReader reader);

		public abstract void Write(NetworkWriter writer);
	}
}
