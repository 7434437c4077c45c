/*
 * Decodes a move event for one object: its id and type, a position packet, a Y rotation and an
 * interpolation mode. Read stores each tagged parameter it knows and skips the rest.
 */
namespace Briletro
{
    /// <summary>
    /// Moveコールでのイベントの結果
    /// </summary>
    public class MoveEvent : EventPacketBase
    {
        /// <summary> オブジェクトID </summary>
        public int objectId;

        /// <summary> オブジェクトタイプ </summary>
        public ObjectType objectType;

        /// <summary> 場所 </summary>
        public Vector3Parameter position;

        /// <summary> 角度 </summary>
        public float rotationY;

        /// <summary>
        /// Interpolation mode, read as a single byte and cast to MoveInterpolation without a range
        /// check.
        /// </summary>
        public MoveInterpolation moveMode;

        /// <summary>
        /// MoveEventのコンストラクタ
        /// </summary>
        public MoveEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.Move; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read( NetworkReader reader )
        {
            // The event code is consumed without being checked.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for ( int i = 0; i < parameterCount; ++i )
            {
                var parameterCode = reader.ReadParameterCode();
                switch ( parameterCode )
                {
                    case ParameterCode.ObjectId: objectId = reader.ReadPackInt32(); break;
                    case ParameterCode.ObjectType: objectType = (ObjectType)reader.ReadByte(); break;
                    // position is a nested Vector3Parameter packet and stays null if no Position
                    // parameter arrives.
                    case ParameterCode.Position: position = reader.ReadParameterPacket<Vector3Parameter>(); break;
                    // rotationY is the only float field and is read with ReadFloat.
                    case ParameterCode.RotationY: rotationY = reader.ReadFloat(); break;
                    case ParameterCode.MoveMode: moveMode = (MoveInterpolation)reader.ReadByte(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
