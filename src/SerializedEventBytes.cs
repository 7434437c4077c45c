/*
 * Holds one event's bytes as an array slice, so queue code can read events without Photon types.
 * The byte at offset is the event code.
 */
namespace Briletro
{
    /// <summary>
    /// パケットのシリアライズデータ
    ///
    /// シリアライズデータの塊。
    /// PeerConnection や Photon.EventData を、意識させない為のクラス。
    ///
    /// シリアライズデータ
    /// </summary>
    public class SerializedEventBytes
    {
        /// <summary>
        /// パケットのデータ
        /// </summary>
        public byte[] eventBytes;

        /// <summary>
        /// データのオフセット
        /// </summary>
        public int offset;

        /// <summary>
        /// データのカウント
        /// </summary>
        public int count;

        public SerializedEventBytes(byte[] eventBytes)
        {
            this.eventBytes = eventBytes;
            offset = 0;
            // The slice covers the whole array; a null array fails here on Length.
            count = eventBytes.Length;
        }

        public SerializedEventBytes(byte[] eventBytes, int offset, int count)
        {
            this.eventBytes = eventBytes;
            this.offset = offset;
            this.count = count;
        }

        public EventCode GetEventCode()
        {
            return (EventCode)eventBytes[offset];
        }
    }
}
