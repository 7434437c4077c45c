/*
 * Pairs a GM command event, decoded from tagged parameters, with a request that sends a single GM
 * state byte. The event can also carry a flag that asks the client to re-enter.
 */
namespace Briletro
{
    /// <summary>
    /// GMコマンドイベント
    /// </summary>
	public class GmCommandEvent : EventPacketBase {

		public byte GmState;

	    /// <summary>
	    /// 再入場要求
	    /// </summary>
	    public bool NeedReEntrant = false;


		public GmCommandEvent ()
		{

		}

		public override EventCode GetEventCode ()
		{
			return EventCode.GmCommand;
		}

		/// <summary>
		/// Parameters may arrive in any order. A field absent from the packet keeps its prior
		/// value, so NeedReEntrant stays false unless the packet sends it.
		/// </summary>
		public override void Read(NetworkReader reader)
		{
			reader.ReadEventCode();
			int count = reader.ReadParameterCount();

			for (int i = 0; i < count; i++)
			{
				byte paramCode = reader.ReadParameterCode();
				switch (paramCode)
				{
					case ParameterCode.GmState:
					{
						GmState = reader.ReadByte();
						break;
					}
					case ParameterCode.NeedReEntrant:
					{
					    NeedReEntrant = reader.ReadBool();
						break;
					}
					default:
					reader.SkipParameter();
					break;
				}
				
			}
		}

	}

    public class GmCommandReq : RequestPacketBase
    {
        public byte GmState;

        public GmCommandReq(byte GmState)
        {
            this.GmState = GmState;
        }

        public override RequestCode GetRequestCode ()
        {
            return RequestCode.GmCommand;
        }

        public override void Write (NetworkWriter writer)
        {
            writer.WriteRequestCode(GetRequestCode ());
            // The count written here must match the single code/value pair that follows, because
            // the Read methods loop over exactly that many parameters.
            writer.WriteParameterCount(1);
            writer.WriteParameterCode((byte)ParameterCode.GmState);
            writer.WriteByte(this.GmState);
        }
    }

}
