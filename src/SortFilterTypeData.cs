/*
 * Holds one option's number, group and label, filled by the constructor and left public.
 */
namespace Briletro
{
	/// <summary>
	/// 並べ替え・絞り込みの一項目. typeは呼び出し側の決める番号, groupは絞り込みでまとめて扱う組.
	/// </summary>
	public class SortFilterTypeData
	{
		public int type;
		public int group;
		public string text;

		public SortFilterTypeData(int _type, int _group, string _text)
		{
			type = _type;
			group = _group;
			text = _text;
		}
	}
}
