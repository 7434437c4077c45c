/*
 * Maps Unity's Application.internetReachability onto ReachabilityStatus, reporting carrier data as
 * WWAN and local area network as WiFi.
 */
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! ネット接続状態.
	//===============================================================
	public static class Reachability
	{
		//! @brief ネット接続状態の取得.
		//! @return ReachabilityStatus.
		public static ReachabilityStatus GetStatus()
		{
			switch (Application.internetReachability)
			{
			case NetworkReachability.NotReachable:
				return ReachabilityStatus.NotReachable;

			case NetworkReachability.ReachableViaCarrierDataNetwork:
				return ReachabilityStatus.ReachableViaWWAN;

			case NetworkReachability.ReachableViaLocalAreaNetwork:
				return ReachabilityStatus.ReachableViaWiFi;

			// Any value outside the three known ones is reported as not reachable.
			default:
				return ReachabilityStatus.NotReachable;
			}
		}
	}
}
