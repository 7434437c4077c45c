/*
 * Decodes a login response: a result code, the network version and an optional array of login
 * bonus parameters. Read assigns whichever of these tagged parameters appear, in any order.
 */
namespace Briletro
{
    /// <summary>
    /// ユーザの情報
    /// </summary>
    public class LoginEvent : EventPacketBase
    {
        public LoginResponseCode result;

        /// <summary> ネットワークバージョン </summary>
        public int NetworkVersion;

        /// <summary> ログインボーナス（デーモン柱が存在したとき配列が返ってくる） </summary>
        public LoginBonusParameter[] BonusItems;

        /// <summary>
        /// LoginEventのコンストラクタ
        /// </summary>
        public LoginEvent() { }

        /// <summary>
        /// イベントコードの取得
        /// </summary>
        /// <returns>イベントコード</returns>
        public override EventCode GetEventCode() { return EventCode.Login; }

        /// <summary>
        /// 読み込み
        /// </summary>
        /// <param name="reader">読み込み用</param>
        public override void Read(NetworkReader reader)
        {
            // The event code is read and discarded.
            reader.ReadEventCode();
            var parameterCount = reader.ReadParameterCount();
            for (int i = 0; i < parameterCount; ++i)
            {
                var parameterCode = reader.ReadParameterCode();
                switch (parameterCode)
                {
                    case ParameterCode.Result:              result = (LoginResponseCode)reader.ReadPackInt32(); break;
                    // Bonus items arrive under the CorrectionParameter code. BonusItems is null
                    // when that code is not sent.
                    case ParameterCode.CorrectionParameter: BonusItems = reader.ReadParameterPacketArray<LoginBonusParameter>(); break;
                    // NetworkVersion stays 0 if the parameter is missing.
                    case ParameterCode.NetworkVersion:      NetworkVersion = reader.ReadPackInt32(); break;
                    default: reader.SkipParameter(); break;
                }
            }
        }
    }
}
