using System;

namespace Briletro
{
	/// <summary>
	/// What the menus behind a screen hand to it: the present time the screen shows dates against.
	/// </summary>
	public class UIBackInfo
	{
		public DateTime dateTimeNow = DateTime.Now;
	}
}
