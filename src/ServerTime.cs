namespace Briletro
{
	/// <summary>
	/// サーバー時刻: handed to CourseManager.Init and kept there; nothing reads it yet.
	/// </summary>
	public class ServerTime
	{
	}
}
