namespace Briletro
{
	/// <summary>
	/// 数の入力欄 of an input popup: the number, kept within its limits, and the labels beside it.
	/// </summary>
	public class UIInputNumber
	{
		private int _min;
		private int _max = int.MaxValue;
		private int _number;
		private string _leftText = string.Empty;
		private string _rightText = string.Empty;
		private bool _buttonsVisible = true;

		public void setLimit(int min, int max)
		{
			_min = min;
			_max = max;
			setNumber(_number);
		}

		public void setNumber(int number)
		{
			_number = number < _min ? _min : (number > _max ? _max : number);
		}

		public int getNumber()
		{
			return _number;
		}

		public void setTexts(string left, string right)
		{
			_leftText = left;
			_rightText = right;
		}

		public void hideInputNumberButtons()
		{
			_buttonsVisible = false;
		}
	}
}
