namespace Briletro {
    using UnityEngine;
    using System.Collections.Generic;

    // データ管理クラス
    public class HousingData {
		/// <summary>
		/// オーナーのキャラクターID
		/// </summary>
		public int ownerCharacterId;
		/// <summary>
		/// 現在のルーム
		/// </summary>
		public int currentRoomId;
        /// <summary>
        /// Set from the room packet in CreateRoom; 0 is never treated as special in the shown code.
        /// </summary>
        public int floor;
        public int number;
        /// <summary>
        /// When true, CreateRoom and CreateRoomTriggers make the south portal of an empty slot an
        /// exit that warps with character 0 and direction 0.
        /// </summary>
        public bool isEntrance;
        /// <summary>
        /// Copied as received; nothing shown reads or bounds it.
        /// </summary>
        public int roomPoint;
        /// <summary>
        /// ワープポータルが設定されたブロックがあるか
        /// 北の壁にあるかどうかが0番目、東の壁かどうかが1番目、西の壁かどうかが2番目、南の壁かどうかが3番目、
        /// </summary>
        public bool[] isPortalLocated;
		/// <summary>
		/// 移動できるルーム
		/// 北の壁にあるルームが0番目、東の壁にあるルームが1番目、西の壁にあるルームが2番目、南の壁にあるルームが3番目、
		/// </summary>
		public int[] nextRoomIds;
		/// <summary>
		/// ブロック設置できるルームの部屋の大きさ
		/// </summary>
		public HousingRoomSizeFlag roomSize;
        /// <summary>
        /// 解放されたルームサイズの大きさ
        /// </summary>
        public HousingRoomSizeFlag unlockRoomSize;
        /// <summary>
        /// このルームに入れるか
        /// </summary>
        public HousingEnterFlag enterFlag;
		/// <summary>
		/// ゲーム中に再生するBGMのID
		/// </summary>
		public int bgmId;
		/// <summary>
		/// ルーム名
		/// </summary>
		public string roomName;
		/// <summary>
		/// 現在のルームの構成要素(床、天井、壁、景色)のモデルID
		/// </summary>
		public HousingRoomId roomId;
		/// <summary>
		/// ブロックのリソースコンテナ
		/// </summary>
		public HousingBlockResources blockResources;
		/// <summary>
		/// 設置されているルームの構成アイテム
		/// </summary>
		public List<HousingBlock> instancedBlockList;
		/// <summary>
		/// 現在の部屋
		/// </summary>
		public HousingRoom roomController;
        /// <summary>
        /// お気に入りに登録されているルームか
        /// </summary>
        public bool isFavorite;
	}
}
