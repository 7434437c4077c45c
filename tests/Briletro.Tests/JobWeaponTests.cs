using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// Job weapon menu: the rules its lists rest on.
	public class JobWeaponTests
	{
		[Fact]
		public void BuildUpNeedsTheWeaponsBuildupAndItsZellCost()
		{
			var master = new MasterDatas();
			master.masterJobWeaponItemData.records = new[] { new JobWeaponItemData { id = 100, needBuildup = 1, costZell = 500 } };
			var user = new UserData();
			var save = new SaveData();
			save.characterDatas.Add(new CharacterData());
			var list = new UIJobWeaponDataList(master, user, save);
			var weapon = new UIJobWeaponItemData(new UniqueItemData { buildup = 1 }, new ItemData { id = 100 }) { isHave = true };

			user.inventory.gold.Add(499);
			Assert.False(list.GetIsBuildUp(weapon));
			user.inventory.gold.Add(1);
			Assert.True(list.GetIsBuildUp(weapon));

			weapon.uniqueData.buildup = 0;
			Assert.False(list.GetIsBuildUp(weapon));
		}
	}
}
