namespace Briletro
{
	/// <summary>
	/// ボックスガチャの引き方: a set (1 = single, 2 = ten draws) and how many draws it makes.
	/// </summary>
	public class UIBoxGachaSetData
	{
		public int setId;
		public int stack;

		public UIBoxGachaSetData(int setId, int stack)
		{
			this.setId = setId;
			this.stack = stack;
		}
	}
}
