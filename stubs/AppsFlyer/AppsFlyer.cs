// Stand-in for the AppsFlyer attribution SDK: tracked events are kept in memory and sent nowhere.
using System.Collections.Generic;

public static class AFInAppEvents
{
	public const string CONTENT_ID = "af_content_id";
	public const string QUANTITY = "af_quantity";
	public const string CURRENCY = "af_currency";
	public const string REVENUE = "af_revenue";
	public const string PURCHASE = "af_purchase";
	public const string SUCCESS = "af_success";
}

public static class AppsFlyer
{
	public class TrackedEvent
	{
		public string name;
		public Dictionary<string, string> values;
	}

	public static string appId;
	public static string devKey;
	public static readonly List<TrackedEvent> trackedEvents = new List<TrackedEvent>();

	public static void setAppID(string id)
	{
		appId = id;
	}

	/// <summary>
	/// Only stores the key, and setAppID only stores the id; unlike the SDK's init, nothing is
	/// started.
	/// </summary>
	public static void init(string key)
	{
		devKey = key;
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		trackedEvents.Add(new TrackedEvent { name = eventName, values = new Dictionary<string, string>(eventValues) });
	}
}
