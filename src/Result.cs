namespace Briletro
{
	/// <summary>処理結果. The file and resource callbacks hand one to their caller.</summary>
	public class Result
	{
		private ResultCode _code;

		public Result(ResultCode code)
		{
			_code = code;
		}

		public ResultCode GetCode()
		{
			return _code;
		}

		public override string ToString()
		{
			return _code.ToString();
		}
	} // class Result
} // namespace Briletro
