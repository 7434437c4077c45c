namespace Briletro
{
	/// <summary>
	/// 月額コースの種類: the values are the subscription shop record ids ("course1" = 1, "course2" = 2).
	/// </summary>
	public enum CourseType
	{
		Free = 0,
		Fashion = 1,
		Comfortable = 2,
	}
}
