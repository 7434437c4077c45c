/*
 * Describes map action events and loads them from a versioned binary asset. Each
 * MapActionEventData holds start, action and end positions, a start Y rotation, start, loop and
 * end motion ids, a control point, a flags word and, from version 2 on, an emotion script id.
 * Boolean properties each test one ActionEventFlag bit in flags, and two of them can also set or
 * clear their bit. MasterMapActionEventData picks the reader by version, empties the array on
 * failure and looks up events by id.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// マップアクションイベントのマスタデータ
    /// </summary>
    public class MapActionEventData : IdData
    {
        /// <summary>
        /// コントロールポイント
        /// </summary>
        public ActionEventControlPoint controlPoint;
        /// <summary>
        /// 各種フラグ
        /// </summary>
        public ActionEventFlag flags;
        /// <summary>
        /// スタート位置
        /// </summary>
        public Vector3 startPosition;
        /// <summary>
        /// スタート位置の向き
        /// </summary>
        public float startRotationY;
        /// <summary>
        /// 実行位置（イベント開始位置）
        /// </summary>
        public Vector3 actionPosition;
        /// <summary>
        /// モーション開始時のid
        /// </summary>
        public int startMotionId;
        /// <summary>
        /// モーション中のid
        /// </summary>
        public int loopMotionId;
        /// <summary>
        /// モーション終了時のid
        /// </summary>
        public int endMotionId;
        /// <summary>
        /// エンド位置
        /// </summary>
        public Vector3 endPosition;
        /// <summary>
        /// 感情スクリプトのID
        /// </summary>
        public int emotionScriptId;

        /// <summary>
        /// フラグから独自言語的な値の取得（フラグがあるかどうか）
        /// 移動フラグ
        /// </summary>
        public bool actionMoveFlag
        {
            // True when the EnableMoveInAction bit is set, whatever the other bits hold.
            get
            {
                return (this.flags & ActionEventFlag.EnableMoveInAction) != 0 ? true : false;
            }
            set
            {
                // Setting true ORs the bit in, and setting false masks it out, leaving every other
                // flag unchanged. Example: flags EnableGravity set to true becomes EnableGravity |
                // EnableMoveInAction.
                if (value)
                {
                    this.flags |= ActionEventFlag.EnableMoveInAction;
                }
                else
                {
                    this.flags &= ~ActionEventFlag.EnableMoveInAction;
                }
            }
        }
        /// <summary>
        /// フラグから独自言語的な値の取得（フラグがあるかどうか）
        /// 重力が効いているか
        /// </summary>
        public bool actionGravityFlag
        {
            get
            {
                // True when the EnableGravity bit is set in flags.
                return (this.flags & ActionEventFlag.EnableGravity) != 0 ? true : false;
            }
            set
            {
                // Same set and clear pattern as actionMoveFlag, applied only to EnableGravity.
                if (value)
                {
                    this.flags |= ActionEventFlag.EnableGravity;
                }
                else
                {
                    this.flags &= ~ActionEventFlag.EnableGravity;
                }
            }
        }
        /// <summary>
        /// フラグから独自言語的な値の取得（フラグがあるかどうか）
        /// 他のユーザーに通知するか
        /// </summary>
        public bool notifyOtherUser
        {
            // Read-only: this property and the three after it have no setter, so their bits change
            // only by writing flags directly.
            get 
            {
                return (this.flags & ActionEventFlag.EnableNotifyOtherUser) != 0 ? true : false;
            }
        }
        /// <summary>
        /// フラグから独自言語的な値の取得（フラグがあるかどうか）
        /// PB利用フラグ
        /// </summary>
        public bool actionPhysicsBoneFlag
        {
            get 
            {
                return (this.flags & ActionEventFlag.EnablePhysicsBone) != 0 ? true : false;
            }
        }
        /// <summary>
        /// フラグから独自言語的な値の取得（フラグがあるかどうか）
        /// スタート位置にワープするか
        /// </summary>
        public bool warpToStart
        {
            get 
            {
                return (this.flags & ActionEventFlag.EnableWarpToStart) != 0 ? true : false;
            }
        }
        /// <summary>
        /// フラグから独自言語的な値の取得（フラグがあるかどうか）
        /// その場でアクションするかどうか
        /// </summary>
        public bool actionHere
        {
            get 
            {
                return (this.flags & ActionEventFlag.EnableActionHere) != 0 ? true : false;
            }
        }
    }

    /// <summary>
    /// マップアクションイベントのマスタデータ
    /// </summary>
    public class MasterMapActionEventData
    {
        /// <summary>
        /// マップアクションイベント配列
        /// </summary>
        public MapActionEventData[] records;

        #region インスタンス化
        public MasterMapActionEventData()
		{
		}
		#endregion // インスタンス化

        #region ロード
        public bool Load(Object res)
        {
            TextAsset t = res as TextAsset;
            if (t == null)
            {
                Unload();
                return false;
            }

            return LoadBinary(t.bytes);
        }

        /// <summary>
        /// バイナリファイルのロード
        /// </summary>
        public bool LoadBinary(byte[] data)
        {
            ByteArrayInputStream stream = new ByteArrayInputStream(data);

            // 先頭文字列
            stream.ReadInt();

            // バージョン
            int version = stream.ReadInt();
            // Versions 1 and 2 share the same layout, except that version 2 adds a trailing
            // emotion script id.
            switch(version)
            {
            case 1:
                LoadForVersion1(stream, out records);
                break;

            case 2:
                LoadForVersion2(stream, out records);
                break;

            default: // 未対応バージョン
                Unload();
                return false;
            }

            return true;
        }

        /// <summary>
        /// ロードしたデータの破棄
        /// </summary>
        public void Unload()
        {
            // An empty array after a failed load, so GetById finds nothing.
            records = new MapActionEventData[0];
        }
        #endregion // ロード
		
        #region 検索
        public MapActionEventData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out MapActionEventData[] records)
        {
            int  len = stream.ReadInt();
            records = new MapActionEventData[len];
            for (int i = 0; i < len; ++i)
            {
                MapActionEventData data = new MapActionEventData();
                data.id = stream.ReadInt();
                // File order differs from declaration order: id, start position, start rotation,
                // three motion ids, action position, end position, control point, flags.
                stream.ReadVector3(out data.startPosition);
                // The rotation is read with ReadShort, so startRotationY always holds a
                // whole-number value.
                data.startRotationY = stream.ReadShort();
                data.startMotionId = stream.ReadInt();
                data.loopMotionId = stream.ReadInt();
                data.endMotionId = stream.ReadInt();
                stream.ReadVector3(out data.actionPosition);
                stream.ReadVector3(out data.endPosition);
                data.controlPoint = (ActionEventControlPoint)stream.ReadByte();
                // Flags are a short cast straight to ActionEventFlag, so every bit in the file is
                // kept, whether or not the enum names it.
                data.flags = (ActionEventFlag)stream.ReadShort();
                // Version 1 has no emotion script field, so 0 is assigned explicitly.
                data.emotionScriptId = 0;
                records[i] = data;
            }
        }

        private static void LoadForVersion2(ByteArrayInputStream stream, out MapActionEventData[] records)
        {
            int  len = stream.ReadInt();
            records = new MapActionEventData[len];
            for (int i = 0; i < len; ++i)
            {
                MapActionEventData data = new MapActionEventData();
                data.id = stream.ReadInt();
                stream.ReadVector3(out data.startPosition);
                data.startRotationY = stream.ReadShort();
                data.startMotionId = stream.ReadInt();
                data.loopMotionId = stream.ReadInt();
                data.endMotionId = stream.ReadInt();
                stream.ReadVector3(out data.actionPosition);
                stream.ReadVector3(out data.endPosition);
                data.controlPoint = (ActionEventControlPoint)stream.ReadByte();
                data.flags = (ActionEventFlag)stream.ReadShort();
                // Version 2 adds the emotion script id as an int after the flags, making it the
                // last field of the record.
                data.emotionScriptId = stream.ReadInt();
                records[i] = data;
            }
        }
        #endregion // Load関連
    }
}
