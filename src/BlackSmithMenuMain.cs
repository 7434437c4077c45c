namespace Briletro
{
	/// <summary>
	/// 鍛冶屋画面 (BlacksmithMode), as far as its lists call it: whether it is busy with a request,
	/// during which the lists take no touches.
	/// </summary>
	public partial class BlackSmithMenuMain
	{
		private bool _busy;

		public bool isBusy()
		{
			return _busy;
		}
	}
}
