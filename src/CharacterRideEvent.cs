namespace Briletro
{
	/// <summary>
	/// Decoded answer to a ride request: the operation it answers, its result and, where the
	/// server sends it, the rides the user holds.
	/// </summary>
	public class CharacterRideEvent : EventPacketBase
	{
		/// <summary>
		/// 操作の種類
		/// </summary>
		public CharacterRideOperationCode Operation;

		/// <summary>
		/// 操作の結果
		/// </summary>
		public CharacterRideOperationResult Result;

		/// <summary>
		/// 所持している騎乗キャラクター (null = 送られていない)
		/// </summary>
		public CharacterRideParameter[] RideList;

		#region Public Members

		public override EventCode GetEventCode()
		{
			return EventCode.CharacterRide;
		}

		public override void Read(NetworkReader reader)
		{
			// Consumes the event code before the parameter count.
			reader.ReadEventCode();

			var parameterCount = reader.ReadParameterCount();
			for (int i = 0; i < parameterCount; i++)
			{
				switch (reader.ReadParameterCode())
				{
					case 0:
						Operation = (CharacterRideOperationCode) reader.ReadByte();
						break;
					case 1:
						Result = (CharacterRideOperationResult) reader.ReadByte();
						break;
					case ParameterCode.CharacterRide:
						RideList = reader.ReadParameterPacketArray<CharacterRideParameter>();
						break;
					// Unknown codes are skipped.
					default:
						reader.SkipParameter();
						break;
				}
			}
		}
		#endregion
	}
}
