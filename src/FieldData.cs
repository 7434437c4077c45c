using UnityEngine;

namespace Briletro
{
	/// <summary>
    /// フィールド情報
	/// </summary>
	public class FieldData
	{
		// フィールド情報
		/// <summary>マップID /// </summary>
        public int mapId = 0;
		/// <summary>座標</summary>
		public Vector3 position = Vector3.zero;
		/// <summary>Y軸角度</summary>
		public float rotationY = 0.0f;

		// リスポーン位置情報
		/// <summary>リスポーンマップID /// </summary>
		public int respawnMapId = 0;
		/// <summary>リスポーンマップ座標</summary>
		public Vector3 respawnPosition = Vector3.zero;
		/// <summary>リスポーンマップY軸角度</summary>
		public float respawnRotationY = 0.0f;

		public int GetDisplayId()
		{			
			// Only the low 16 bits are the displayed map id. For example, 0x00020005 shows as 5.
			return mapId & 0xFFFF;
		}
	}
}
