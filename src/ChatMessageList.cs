/*
 * Holds chat log messages in a public list. Server messages are removed by their ID; locally added
 * messages carry ID 0 and are removed by talk time instead.
 */
namespace Briletro {
    using System.Collections.Generic;

    public class ChatMessageList {
        public List<LogWindowMessage> records = new List<LogWindowMessage>();

        public void RemoveMessage(ChatType speakType, long msgId) {
            // Scanning from the end removes the newest entry that matches type and ID, and the
            // break stops after that one entry.
            for (int i = records.Count - 1; i >= 0; --i) {
                LogWindowMessage windowMessage = records[i];
                if (windowMessage.speakType == speakType && windowMessage.msgId == msgId) {
                    records.RemoveAt(i);
                    break;
                }
            }
        }

        public bool RemoveLocalMessage(ChatType speakType, float talkTime) {
            bool removed = false;

            // The backward loop keeps indexes valid while it deletes several entries: every ID-0
            // message of this type with a later talkTime goes, and the method returns true if any
            // went.
            for (int i = records.Count - 1; i >= 0; --i) {
                LogWindowMessage windowMessage = records[i];
                if (windowMessage.speakType == speakType && windowMessage.msgId == 0 && windowMessage.talkTime > talkTime) {
                    records.RemoveAt(i);
                    removed = true;
                }
            }

            return removed;
        }
    }
}
