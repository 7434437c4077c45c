/*
 * Holds one status row's name, its base value and its index in the full list.
 */
namespace Briletro
{
	public class UIJobWeaponStatusData
	{
		public int allIndex;
		public string name;
		public int baseValue;

		public UIJobWeaponStatusData(int index, string inName, int value)
		{
			allIndex = index;
			name = inName;
			baseValue = value;
		}
	}
}
