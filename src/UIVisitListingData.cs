/*
 * Holds one visit entry for a list row: its database ID, the visiting character and a button type.
 */
using UnityEngine;

namespace Briletro
{
	// リストに表示する訪問情報のデータのクラス
	public class UIVisitListingData
	{
		public int						VisitID;		// 訪問情報のデータベースのID
		public int						CharacterID;	// 訪問してきたキャラID
		public string					CharacterName;	// 訪問してきたキャラの名前
		public LegacyUIVisitingButton.ExtendButtonType	buttonType;		// ボタンタイプ
	}
}
