/*
 * Sends game events to AppsFlyer as rich events, whose values are string dictionaries keyed by
 * AppsFlyer's in-app event constants. Initialize sets the app id and then initialises the SDK, and
 * it must run before any event call. The class also implements the Facebook listener interface,
 * with empty handlers.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Briletro
{
    public class TrackingTool : IFacebookServiceListener
    {
        private const string afDevKey = "YOUR_APPSFLYER_DEV_KEY";

        public TrackingTool()
        {
        }

        public void Initialize(string appId)
        {
            AppsFlyer.setAppID(appId);
            AppsFlyer.init(afDevKey);
        }

        public void Terminate()
        {
        }

        public void PurchaseEvent(StoreProductData product)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add(AFInAppEvents.CONTENT_ID, product.productId);
            // Each purchase is reported as a single unit.
            eventValues.Add(AFInAppEvents.QUANTITY, "1");
            eventValues.Add(AFInAppEvents.CURRENCY, product.isoCurrencyCode);
            // Invariant culture keeps the decimal point fixed, so 1.99 is sent as "1.99" even on
            // devices whose culture writes "1,99".
            eventValues.Add(AFInAppEvents.REVENUE, product.localizedPrice.ToString(CultureInfo.InvariantCulture));
            AppsFlyer.trackRichEvent(AFInAppEvents.PURCHASE, eventValues);
        }

        public void TutorialCompletedEvent(int questId)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add(AFInAppEvents.CONTENT_ID, questId.ToString());
            eventValues.Add(AFInAppEvents.SUCCESS, "true");
            // The quest id is sent as the content id, under a custom event name rather than an
            // AppsFlyer constant.
            AppsFlyer.trackRichEvent("TutorialCompleted", eventValues);
        }

        public void QuestCompletedEvent(int questId)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add(AFInAppEvents.CONTENT_ID, questId.ToString());
            eventValues.Add(AFInAppEvents.SUCCESS, "true");
            AppsFlyer.trackRichEvent("QuestCompleted", eventValues);
        }

        public void MissionClearEvent(int missionId, int questId)
        {
            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add(AFInAppEvents.CONTENT_ID, questId.ToString());
            eventValues.Add(AFInAppEvents.SUCCESS, "true");
            // The mission id becomes part of the event name, so mission 7 sends
            // "alc_mission_clear_7"; the quest id travels as the content id.
            AppsFlyer.trackRichEvent("alc_mission_clear_" + missionId, eventValues);
        }

        public void OnFacebookInitComplete()
        {
        }

        public void OnFacebookSignIn(bool success)
        {
        }
    }
}
