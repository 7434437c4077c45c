/*
 * Holds one ride list row: the master records and computed growth UIRideDataList resolves for it,
 * the button it shows, and flags for selection, ownership and equipping.
 */
namespace Briletro
{
    public class UIRideListItemData
    {
        public enum ButtonType
        {
            None,
            Now,
            Select,
            Change,
            Open
        }

        public int dataIndex;

        public ButtonType buttonType;

        // マスターからのデータ
        public RideCharacterData rideCharaData;
        public RideOpenLookData rideLookData;
        public CharacterRideGrowth rideGrowth;
        public AvatarRideData avatarRideData;

        // ボタンと関連情報
        public bool selected;
        public bool hasRide;
        public bool equipped;
    }
}
