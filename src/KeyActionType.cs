namespace Briletro
{
	/// <summary>
	/// キー操作の意味(KeyConfigで実際のキーに結ぶ).
	/// </summary>
	public enum KeyActionType
	{
		//! メニューの決定.
		MenuDecide,
	}
}
