namespace Briletro
{
	/// <summary>
	/// Implicit values: None is 0, QuestOffer is 1 and QuestClear is 2.
	/// </summary>
	public enum GroupFinderContentShowConditionType
	{
		None,				///条件なし
		QuestOffer,		///<クエスト受注確認
		QuestClear,		///<クエストクリア確認
	}
}
