namespace Briletro
{
	/// <summary>
	/// Android向け権限定義
	/// </summary>
	public static class AndroidPermissionConstant
	{
		/// <summary>
		/// 写真とメディア
		/// </summary>
		public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
	}
}
