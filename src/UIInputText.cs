namespace Briletro
{
	/// <summary>
	/// 文字入力欄 of an input popup: the text typed, cut to the edit length.
	/// </summary>
	public class UIInputText
	{
		private string _text = string.Empty;
		private int _editLength = int.MaxValue;

		public void setEditLength(int length)
		{
			_editLength = length;
			setText(_text);
		}

		public void setText(string text)
		{
			text = text ?? string.Empty;
			_text = text.Length > _editLength ? text.Substring(0, _editLength) : text;
		}

		public string getInputedText()
		{
			return _text;
		}
	}
}
