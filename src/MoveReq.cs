/*
 * Holds one move of the player and writes it as a Move request: the place, the Y rotation and the
 * interpolation mode follow as three coded parameters.
 */
namespace Briletro
{
	/// <summary>
	/// The player's new place on the field, with the codes that MoveEvent reads back.
	/// </summary>
	public class MoveReq : RequestPacketBase
	{
		public Vector3Parameter position;
		public float rotationY;
		public MoveInterpolation moveMode;

		public MoveReq(Vector3Parameter position, float rotationY, MoveInterpolation moveMode)
		{
			this.position = position;
			this.rotationY = rotationY;
			this.moveMode = moveMode;
		}

		public override RequestCode GetRequestCode()
		{
			return RequestCode.Move;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			// The count must match the code and value pairs written below, so adding a field means
			// raising it.
			writer.WriteParameterCount(3);
			writer.WriteParameterCode(ParameterCode.Position);
			writer.WriteParameterPacket(position);
			writer.WriteParameterCode(ParameterCode.RotationY);
			writer.WriteFloat(rotationY);
			writer.WriteParameterCode(ParameterCode.MoveMode);
			// The mode is written as one byte, the enum's base type.
			writer.WriteByte((byte)moveMode);
		}
	}
}
