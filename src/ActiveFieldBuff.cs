/*
 * Holds the active field buffs in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// 有効なフィールドバフの一覧
	/// </summary>
	public class ActiveFieldBuff
	{
		public List<ActiveFieldBuffData> buffList = new List<ActiveFieldBuffData>();
	}
}
