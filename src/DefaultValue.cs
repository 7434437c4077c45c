namespace Briletro
{
	/// <summary>
	/// Named default values.
	/// </summary>
	public static class DefaultValue
	{
		//! 空きを表す 0.
		public const int INT_ZERO = 0;
	}
}
