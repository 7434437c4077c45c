using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 引っ張りの知らせ. deltaは前の知らせからの移動(ピクセル).
	/// </summary>
	public class LegacyUIDragEvent
	{
		public Vector2 delta;
	}
}
