using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターの一覧: the rides the user holds, the one selected (active), whether the
	/// player is riding it now, and the ride a request has been sent for.
	/// </summary>
	public class CharacterRideList
	{
		private List<CharacterRideStatus> _rideStatusList = new List<CharacterRideStatus>();
		//! 選択中の騎乗キャラクター (null = なし)
		public CharacterRideStatus activeRideStatus;
		//! 騎乗中か
		private bool _riding = false;
		//! 騎乗できる場所か
		private bool _ridingAllowed = true;
		//! サーバーの一覧を受け取っていない間は true
		private bool _syncRequired = true;
		//! 騎乗/降車を要求中の騎乗キャラクターID (0 = 降車)
		private int _reservedRideId = 0;

		public bool IsSyncRequired()
		{
			return _syncRequired;
		}

		public bool IsRidingAllowed()
		{
			return _ridingAllowed;
		}

		public bool IsRiding()
		{
			return _riding;
		}

		//! 選択中の騎乗キャラクターがいるか
		public bool IsRideActive()
		{
			return activeRideStatus != null && activeRideStatus.IsRideActive();
		}

		//! 騎乗の要求を覚えておく (0 = 降車)
		public void ReserveRide(int rideMasterId)
		{
			_reservedRideId = rideMasterId;
		}

		//! 所持していれば true と状態
		public bool TryGetRideStatus(int rideMasterId, out CharacterRideStatus rideStatus)
		{
			for (int i = 0; i < _rideStatusList.Count; i++)
			{
				if (_rideStatusList[i].rideMasterId == rideMasterId)
				{
					rideStatus = _rideStatusList[i];
					return true;
				}
			}
			rideStatus = null;
			return false;
		}

		//! サーバーの一覧で置き換える (一覧のない回答は何も変えない)
		public void FromPacket(CharacterRideEvent packet)
		{
			if (packet.RideList == null)
			{
				return;
			}
			_rideStatusList.Clear();
			activeRideStatus = null;
			for (int i = 0; i < packet.RideList.Length; i++)
			{
				var param = packet.RideList[i];
				var status = new CharacterRideStatus();
				status.rideMasterId = param.RideMasterId;
				status.level = param.Level;
				status.exp = param.Exp;
				status.limitBreakCount = param.LimitBreakCount;
				status.nowLookId = param.NowLookId;
				status.rideActive = param.RideActive;
				status.openLookIds = param.OpenLookIds ?? new int[0];
				_rideStatusList.Add(status);
				if (status.rideActive)
				{
					activeRideStatus = status;
				}
			}
			_syncRequired = false;
		}
	}
}
