namespace Briletro
{
	/// <summary>
	/// 外見一覧の一行: one look of the ride (RideOpenLookData), its avatar, whether it is open and
	/// what its button does.
	/// </summary>
	public class UIRideSkinListItemData
	{
		public enum ButtonType
		{
			None,
			//! 使用中
			Now,
			//! 切り替え
			Change,
			//! 解放
			Open,
		}

		//! 作った順の番号
		public int dataIndex;

		public ButtonType buttonType;

		public RideOpenLookData rideLookData;
		public AvatarRideData avatarRideData;

		public bool selected;
		//! 解放済みか
		public bool hasRideSkin;
	}
}
