/*
 * Holds one chat stamp or emotion entry together with a status and a file name. Each constructor
 * fills exactly one of stampData and emotionData and sets the other to null.
 */
namespace Briletro
{
    public class UIStampEmotionItemData
    {
        public UILogWindowController.ChangingChatStatus status;

        public StampData stampData;

        public EmotionData emotionData;

        public string filename;

        /// <summary>
        /// Stamp entry. emotionData stays null, so callers can tell the two kinds apart by checking
        /// for null.
        /// </summary>
        public UIStampEmotionItemData(UILogWindowController.ChangingChatStatus status, StampData stampData, string filename){
            this.status = status;
            this.stampData = stampData;
            this.emotionData = null;
            this.filename = filename;
        }

        public UIStampEmotionItemData(UILogWindowController.ChangingChatStatus status, EmotionData emotionData, string filename){
            this.status = status;
            this.stampData = null;
            this.emotionData = emotionData;
            this.filename = filename;
        }
    }
}
