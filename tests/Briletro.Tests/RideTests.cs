using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// Ride menu: the server's ride list (CharacterRideEvent) fills the user's rides, and the ride
	// list (UIRideDataList) shows them through its filter.
	public class RideTests
	{
		[Fact]
		public void HeldRideFromTheServerListIsShownAndFilteredAsHeld()
		{
			var masterDatas = new MasterDatas();
			Assert.True(masterDatas.Load());
			var ride = masterDatas.masterRideCharacterData.records[0];

			var userData = new UserData();
			var packet = new CharacterRideEvent();
			packet.Operation = CharacterRideOperationCode.GetCharacterList;
			packet.RideList = new[] { new CharacterRideParameter { RideMasterId = ride.id, Level = 1, RideActive = true } };
			userData.rideList.FromPacket(packet);
			Assert.False(userData.rideList.IsSyncRequired());

			var list = new UIRideDataList();
			list.SetListType(UIRideDataList.ListType.Ride);
			list.InitDataList(masterDatas, null, userData);
			var row = Assert.Single(list.dataList);
			Assert.True(row.hasRide);
			Assert.True(row.equipped);
			Assert.Equal(ride.rarity, row.rideGrowth.rank);

			list.SetFilterList(new[] { new SortFilterTypeData((int)LegacyUISortFilterRide.RideFilterType.NotHolding, (int)LegacyUISortFilterRide.FilterGroup.Holding, "") });
			list.InitDataList(masterDatas, null, userData);
			Assert.Empty(list.dataList);
		}
	}
}
