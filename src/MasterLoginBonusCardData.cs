/*
 * Describes login bonus card layouts and loads them from a versioned binary asset. Each record
 * names an image file and a source rectangle within it, plus screen base and move offsets and grid
 * settings: columns, max, nextCard, prevCard and yobi. Version 1 files end after the screen
 * offsets, so those grid fields keep their initializer values; version 2 files supply them. Load,
 * LoadBinary and GetById follow the same path as the other master tables.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ログインボーナスのマスタデータ
    /// </summary>
	public class LoginBonusCardData : IdData 
	{
        /// <summary>
        /// Leaves every field at its initializer: zero or null, except columns 5, max 10, and
        /// nextCard, prevCard and yobi 1.
        /// </summary>
        public LoginBonusCardData()
        {
        }
        /// <summary>
        /// Sets only the id, file name and source rectangle. Screen fields stay 0 and the grid
        /// fields keep their initializer values.
        /// </summary>
        public LoginBonusCardData(int _id, string _res, int _x, int _y, int _width, int _height)
        {
            id = _id;
            FileName = _res;
            image_baseX = _x;
            image_baseY = _y;
            iamge_Width = _width;
            image_Height = _height;
        }
        public string FileName;//画像ファイル
        public int image_baseX;//画像座標
        public int image_baseY;//画像座標
        public int iamge_Width;//画像座標
        public int image_Height;//画像座標
        /// <summary>
        /// Screen base and move offsets; both file versions read them as shorts after the image
        /// rectangle.
        /// </summary>
        public int screen_baseX;
        public int screen_baseY;
        public int screen_moveX;
        public int screen_moveY;
        /// <summary>
        /// These five initializers are the values that version 1 records end up with, because that
        /// layout does not contain them.
        /// </summary>
        public int columns = 5;
        public int max = 10;//最大行
        public int nextCard = 1;//次の画像の場合の加算値
        public int prevCard = 1;//前の画像の場合の加算値
        public int yobi = 1;
	}
	
    public class MasterLoginBonusCardData
    {
        public LoginBonusCardData[] records;
        public MasterLoginBonusCardData()
        {
        }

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
            // Two layouts: version 2 is version 1 plus five trailing shorts.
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
            // Replaces any loaded cards with an empty array after a failed load or on request.
            records = new LoginBonusCardData[0];
        }
        #endregion // ロード
		
        #region 検索
        public LoginBonusCardData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion2(ByteArrayInputStream stream, out LoginBonusCardData[] records)
        {
            int len = stream.ReadInt();
            records = new LoginBonusCardData[len];
        	for (int i=0; i<len; ++i)
        	{
                LoginBonusCardData data = new LoginBonusCardData();
        		data.id = stream.ReadInt();
                // The file name is a compressed UTF-8 string, unlike the UTF-16 text in several
                // other tables.
                data.FileName = stream.ReadCompressedUTF8();
                // Every numeric field after the id is a short, widened into an int field.
                data.image_baseX = stream.ReadShort();
                data.image_baseY = stream.ReadShort();
                data.iamge_Width = stream.ReadShort();
                data.image_Height = stream.ReadShort();
                data.screen_baseX = stream.ReadShort();
                data.screen_baseY = stream.ReadShort();
                data.screen_moveX = stream.ReadShort();
                data.screen_moveY = stream.ReadShort();
                // The version 2 fields come last and must be read in file order: columns, max,
                // nextCard, prevCard, yobi.
                data.columns = stream.ReadShort();
                data.max = stream.ReadShort();
                data.nextCard = stream.ReadShort();
                data.prevCard = stream.ReadShort();
                data.yobi = stream.ReadShort();
        		records[i] = data;
        	}
        }
        /// <summary>
        /// Version 1 stops after the screen move offsets, so each new instance keeps columns 5, max
        /// 10, and nextCard, prevCard and yobi 1.
        /// </summary>
        private static void LoadForVersion1(ByteArrayInputStream stream, out LoginBonusCardData[] records)
        {
            int len = stream.ReadInt();
            records = new LoginBonusCardData[len];
        	for (int i=0; i<len; ++i)
        	{
                LoginBonusCardData data = new LoginBonusCardData();
        		data.id = stream.ReadInt();
                data.FileName = stream.ReadCompressedUTF8();
                data.image_baseX = stream.ReadShort();
                data.image_baseY = stream.ReadShort();
                data.iamge_Width = stream.ReadShort();
                data.image_Height = stream.ReadShort();
                data.screen_baseX = stream.ReadShort();
                data.screen_baseY = stream.ReadShort();
                data.screen_moveX = stream.ReadShort();
                data.screen_moveY = stream.ReadShort();
        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
