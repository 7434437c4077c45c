// Stand-in for the asbPush notification SDK: a component that keeps what it was told; it registers with no push server.
using UnityEngine;

public class asbPushSDK : MonoBehaviour
{
	public int appType;
	public string userId;
	public int languageCode;
	public int soundType;
	public bool authenticated;
	public bool showAdOnLaunch;
	public bool initialized;
	public int firstLaunchCount;
	public int loginCount;
	public int purchaseCount;

	public void initialize(int appType, string userId, int languageCode, int soundType, bool authenticated, bool showAdOnLaunch)
	{
		this.appType = appType;
		this.userId = userId;
		this.languageCode = languageCode;
		this.soundType = soundType;
		this.authenticated = authenticated;
		this.showAdOnLaunch = showAdOnLaunch;
		this.initialized = true;
	}

	public void FirstLaunch()
	{
		firstLaunchCount++;
	}

	public void Login()
	{
		loginCount++;
	}

	public void Purchase()
	{
		purchaseCount++;
	}
}
