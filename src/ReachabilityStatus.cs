/*
 * Three reachability kinds numbered 0 to 2 in declared order, so a default value reads
 * NotReachable.
 */
namespace Briletro
{
	//===============================================================
	//! ネット接続状態の種類.
	//===============================================================
	public enum ReachabilityStatus
	{
		NotReachable,		//! 接続なし.
		ReachableViaWWAN,	//! モバイル回線.
		ReachableViaWiFi,	//! WiFi.
	}
}
