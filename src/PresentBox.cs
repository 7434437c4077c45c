namespace Briletro
{
	/// <summary>
	/// プレゼントボックス (the present list is held by the present box screens), held by UserData; nothing reads its contents yet.
	/// </summary>
	public class PresentBox
	{
	}
}
