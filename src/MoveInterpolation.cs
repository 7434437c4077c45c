namespace Briletro
{
	/// <summary>
	/// How a move is interpolated (MoveEvent, NetworkControllerForWalk.SendMove), sent as a byte;
	/// the files name no value.
	/// </summary>
	public enum MoveInterpolation : byte
	{
	}
}
