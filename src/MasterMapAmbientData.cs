/*
 * Describes map ambient sound emitters and loads them from a versioned binary asset. Each
 * MapAmbientData holds a position and rotation, a cue id, an emitter shape with min and max
 * extents, an outside volume, a Doppler factor, a rolloff mode, emitter flags and day/night cycle
 * flags. Version 2 stores all of these directly. Version 1 stores a direction instead of a
 * rotation, only x and y extents, and no shape or flags, so its reader derives or fills in the
 * rest. GetById searches the loaded array.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// マップアンビエントのマスタデータ
    /// </summary>
    public class MapAmbientData : IdData
    {
        /// <summary>
        /// アンビエント形状
        /// </summary>
        public AmbientEmitterShapeType shapeType;
        /// <summary>
        /// アンビエント位置
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// アンビエント回転角度
        /// </summary>
        public Vector3 rotation;
        /// <summary>
        /// CueId
        /// </summary>
        public int cueId;
        /// <summary>
        /// エミッターの形に応じた3Dサウンドの最小音響的広がり。
        /// </summary>
        public Vector3 minExtent;
        /// <summary>
        /// エミッターの形に応じた3Dサウンドの最大音響的広がり。
        /// </summary>
        public Vector3 maxExtent;
        /// <summary>
        /// ドップラー効果の度合い
        /// </summary>
        public float dopplerFactor;
        /// <summary>
        /// 外部音量値の指定
        /// </summary>
        public float outsideVolume;
        /// <summary>
        /// 距離の減衰を変化させる時の数字指定
        /// </summary>
        public Sound3dRolloffMode rolloffMode;
        /// <summary>
        /// 3D音の放出に対して各フラグ（Sound3dEmitterFlag）
        /// </summary>
        public Sound3dEmitterFlag flags;
        /// <summary>
        /// 昼と夜の切り替えに対して各フラグ
        /// </summary>
        public MapDayNightCycleFlag dayNightCycleFlags;
    }

    /// <summary>
    /// マップアンビエントのマスタデータ
    /// </summary>
    public class MasterMapAmbientData
    {
        /// <summary>
        /// マップアンビエント配列
        /// </summary>
        public MapAmbientData[] records;

        #region インスタンス化
        public MasterMapAmbientData()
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
            // Two layouts are supported; any other version empties records and returns false.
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
            records = new MapAmbientData[0];
        }
        #endregion // ロード
		
        #region 検索
        public MapAmbientData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out MapAmbientData[] records)
        {
            int len = stream.ReadInt();
            records = new MapAmbientData[len];
            // Scratch vector for the version 1 direction, reused for each record.
            Vector3 wd;
            for (int i = 0; i < len; ++i)
            {
                MapAmbientData data = new MapAmbientData();
                data.id = stream.ReadInt();
                stream.ReadVector3(out data.position);
                stream.ReadVector3(out wd);
                // Quaternion.LookRotation needs a non-zero direction, so a zero vector gives zero
                // rotation instead. Example: direction (1, 0, 0) gives eulerAngles (0, 90, 0).
                if (wd != Vector3.zero)
                {
                    data.rotation = Quaternion.LookRotation(wd).eulerAngles;
                }
                else
                {
                    data.rotation = Vector3.zero;
                }
                data.cueId = stream.ReadInt();

                // Version 1 has no shape field, so every record is treated as a cone.
                data.shapeType = AmbientEmitterShapeType.Cone;
                // Extents arrive interleaved as min x, max x, min y, max y. Z is fixed at 0
                // because the file carries no z value.
                data.minExtent.x = stream.ReadFloat();
                data.maxExtent.x = stream.ReadFloat();
                data.minExtent.y = stream.ReadFloat();
                data.maxExtent.y = stream.ReadFloat();
                data.minExtent.z = 0.0f;
                data.maxExtent.z = 0.0f;
                // The outside volume comes before the Doppler factor in the file, the reverse of
                // the declaration order.
                data.outsideVolume = stream.ReadFloat();
                data.dopplerFactor = stream.ReadFloat();
                data.rolloffMode = (Sound3dRolloffMode)stream.ReadByte();
                // Version 1 has no emitter flags, so None is assigned.
                data.flags = Sound3dEmitterFlag.None;
                // Casting -1 sets every bit, so every version 1 emitter gets all day/night flag
                // bits set.
                data.dayNightCycleFlags = (MapDayNightCycleFlag)(-1);

                records[i] = data;
            }
        }

        private static void LoadForVersion2(ByteArrayInputStream stream, out MapAmbientData[] records)
        {
            int len = stream.ReadInt();
            records = new MapAmbientData[len];
            for (int i = 0; i < len; ++i)
            {
                MapAmbientData data = new MapAmbientData();
                data.id = stream.ReadInt();
                stream.ReadVector3(out data.position);
                // Version 2 stores the rotation directly as a Vector3, with no direction
                // conversion.
                stream.ReadVector3(out data.rotation);
                data.cueId = stream.ReadInt();

                // Shape, rolloff mode, emitter flags and day/night flags are each one byte cast to
                // their enum, and full min and max extent vectors follow the shape.
                data.shapeType = (AmbientEmitterShapeType)stream.ReadByte();
                stream.ReadVector3(out data.minExtent);
                stream.ReadVector3(out data.maxExtent);
                data.outsideVolume = stream.ReadFloat();
                data.dopplerFactor = stream.ReadFloat();
                data.rolloffMode = (Sound3dRolloffMode)stream.ReadByte();
                data.flags = (Sound3dEmitterFlag)stream.ReadByte();
                data.dayNightCycleFlags = (MapDayNightCycleFlag)stream.ReadByte();

                records[i] = data;
            }
        }
        #endregion // Load関連
    }
}
