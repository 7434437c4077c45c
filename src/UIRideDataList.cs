/*
 * Builds the row data for the ride list from the ride master records and the player's ride and bag
 * data, in one of three modes. InitDataList clears the list and decides for each record whether it
 * belongs in the current mode. For each kept record it computes growth, applies the stored filter,
 * resolves the displayed look and picks the row's button, then sorts the rows by the stored sort
 * type. SetListType, SetFilterList and SetSortType only store values, so they take effect on the
 * next InitDataList call.
 */
using System;
using System.Collections.Generic;

namespace Briletro
{
    public class UIRideDataList
    {
        public enum ListType
        {
            Ride,
            LimitBreak,
            Skin
        }

        /// <summary>
        /// Read on every InitDataList; changing it does not touch the current rows.
        /// </summary>
        private ListType listType;

        /// <summary>
        /// Rebuilt by each InitDataList and read by the list widgets after each rebuild.
        /// </summary>
        public List<UIRideListItemData> dataList = new List<UIRideListItemData>();

        /// <summary>
        /// Starts as an empty array rather than null, and is passed as is to the filter check for
        /// every record.
        /// </summary>
        private SortFilterTypeData[] filterList = new SortFilterTypeData[0];
        private RideSortType sortType;

        public void SetListType(ListType inListType)
        {
            listType = inListType;
        }

        public void InitDataList(MasterDatas masterDatas, SaveData saveData, UserData userData)
        {
            // Cleared first, so calling InitDataList again replaces rows instead of appending.
            dataList.Clear();

            // 新規にリストを作成するので、ユーザーデータ側の並び順切り替えは行わない
            var records = masterDatas.masterRideCharacterData.records;
            // Rows follow master record order until Sort runs at the end.
            for (var j = 0; j < records.Length; ++j)
            {
                var rideCharaData = records[j];

                // 対象かどうか判定
                var isHolding = userData.rideList.TryGetRideStatus(
                    rideCharaData.id,
                    out var rideStatus);
                // Every path that reaches the filter sets rideGrowth, since each branch either
                // assigns it or skips the record.
                CharacterRideGrowth rideGrowth;
                if (isHolding)
                {
                    // 保有していたら現在の成長内容
                    rideGrowth = new CharacterRideGrowth();
                    // Owned rides take growth from their saved status, computed against the master
                    // data.
                    rideGrowth.SetBaseStatus(rideStatus);
                    rideGrowth.CalcGrowth(rideCharaData.id, masterDatas);

                    switch (listType)
                    {
                        // For example, rank 5 with maxRank 5 is left out, so limit break mode
                        // lists only rides that can still rank up.
                        case ListType.LimitBreak:
                            // 最大ランク達成済みは含めない
                            if (rideGrowth.rank >= rideGrowth.maxRank)
                            {
                                continue;
                            }

                            break;

                        case ListType.Ride:
                        case ListType.Skin:
                            break;

                        // A list type not handled here includes no owned rides.
                        default:
                            continue;
                    }
                }
                else
                {
                    switch (listType)
                    {
                        case ListType.Ride:
                            // 所持していなくてもランク1の状態で所持しているものとし、足りないもの含めて表示
                            // アイテムがあるかどうかで判断
                            var quantity = userData.inventory.bag.CheckExistCountByMstId(
                                rideCharaData.itemId);
                            // Only the Ride list shows rides the player does not own, and only
                            // when the bag holds at least one of the ride's item; the full count
                            // needed is checked later for the button.
                            if (quantity <= 0)
                            {
                                continue;
                            }

                            break;

                        case ListType.LimitBreak:
                        case ListType.Skin:
                        default:
                            // 所持していなければ含めない
                            continue;
                    }

                    // 所持していなければランク1の成長内容
                    rideGrowth = new CharacterRideGrowth();
                    rideGrowth.SetBaseDefault();
                    rideGrowth.CalcGrowth(rideCharaData.id, masterDatas);
                }

                // フィルターに引っかかっていたら除外
                if (LegacyUISortFilterRide.IsSkipFilter(rideGrowth, isHolding, filterList))
                {
                    continue;
                }

                RideOpenLookData rideLookData;
                bool equipped;
                if (isHolding)
                {
                    // 保有していてセットした外見IDの外見データ。見つからない場合は初期表示
                    rideLookData = masterDatas.masterRideOpenLookData.GetById(rideStatus.nowLookId);
                    if (rideLookData == null)
                    {
                        rideLookData = masterDatas.masterRideOpenLookData.GetById(rideCharaData.openLookId);
                    }

                    // equipped comes from the saved status only for owned rides; unowned rides are
                    // never marked equipped.
                    equipped = rideStatus.IsRideActive();
                }
                else
                {
                    // 保有していなければ陶書時に解放される外見データ
                    rideLookData = masterDatas.masterRideOpenLookData.GetById(rideCharaData.openLookId);
                    equipped = false;
                }

                // Every row needs a resolved look, since its avatar look id selects the avatar
                // ride data.
                var avatarLookData = masterDatas.masterAvatarRideData.GetById(rideLookData.avatarLookId);

                UIRideListItemData.ButtonType buttonType;
                switch (listType)
                {
                    case ListType.Ride:
                        if (isHolding)
                        {
                            // 保有していてセットした外見が含める外見ならば「装備中」、それ以外の外見なら「外見切り替え」
                            if (equipped)
                            {
                                buttonType = UIRideListItemData.ButtonType.Now;
                            }
                            else
                            {
                                buttonType = UIRideListItemData.ButtonType.Change;
                            }
                        }
                        else
                        {
                            // 所持していなければ素材を保持しているかどうかで「足りない」か「陶書」を選択
                            var quantity = userData.inventory.bag.CheckExistCountByMstId(
                                rideCharaData.itemId);
                            // For example, an itemCount of 3 with 2 in the bag gives None, while 3
                            // or more gives Open.
                            if (quantity < rideCharaData.itemCount)
                            {
                                buttonType = UIRideListItemData.ButtonType.None;
                            }
                            else
                            {
                                buttonType = UIRideListItemData.ButtonType.Open;
                            }
                        }

                        break;

                    case ListType.LimitBreak:
                        // リミットブレイクでは所持しているかによらずタップ無反応
                        buttonType = UIRideListItemData.ButtonType.None;
                        break;

                    case ListType.Skin:
                        if (isHolding)
                        {
                            // スキン選択では保有していれば「選択」
                            // ただし、フィールドで使う表示は分けられるので装備している形態も変更できるようにしておく
                            buttonType = UIRideListItemData.ButtonType.Select;
                        }
                        else
                        {
                            // 保有していなければ触れない
                            buttonType = UIRideListItemData.ButtonType.None;
                        }

                        break;

                    default:
                        buttonType = UIRideListItemData.ButtonType.None;
                        break;
                }

                // dataIndex is the insertion position before sorting, so after Sort it need not
                // match the row's place in the list.
                dataList.Add(new UIRideListItemData
                {
                    dataIndex = dataList.Count,
                    buttonType = buttonType,
                    rideCharaData = rideCharaData,
                    rideLookData = rideLookData,
                    rideGrowth = rideGrowth,
                    avatarRideData = avatarLookData,
                    hasRide = isHolding,
                    equipped = equipped
                });
            }

            Sort();
        }

        /// <summary>
        /// Linear search by ride master id returning the first match, or false with null when the
        /// ride is not in the current list, for example when filtered out or excluded by list type.
        /// </summary>
        public bool TryGetItemData(int rideMasterId, out UIRideListItemData outItemData)
        {
            for (int i = 0, count = dataList.Count; i < count; ++i)
            {
                var itemData = dataList[i];
                if (itemData.rideCharaData.id == rideMasterId)
                {
                    outItemData = itemData;
                    return true;
                }
            }

            outItemData = null;
            return false;
        }

        /// <summary>
        /// Stored by reference; the filter applies on the next InitDataList.
        /// </summary>
        public void SetFilterList(SortFilterTypeData[] inFilterList)
        {
            filterList = inFilterList;
        }

        public SortFilterTypeData[] GetFilterList()
        {
            return filterList;
        }

        /// <summary>
        /// Stored only; the order changes on the next InitDataList.
        /// </summary>
        public void SetSortType(RideSortType inSortType)
        {
            sortType = inSortType;
        }

        public RideSortType GetSortType()
        {
            return sortType;
        }

        /// <summary>
        /// A sortType matching no case leaves rows in master record order.
        /// </summary>
        private void Sort()
        {
            switch (sortType)
            {
                case RideSortType.IdAsc:
                    dataList.Sort(CompareByIdAsc);
                    break;
                case RideSortType.IdDesc:
                    dataList.Sort(CompareByIdDesc);
                    break;
                case RideSortType.RankAsc:
                    dataList.Sort(CompareByRankAsc);
                    break;
                case RideSortType.RankDesc:
                    dataList.Sort(CompareByRankDesc);
                    break;
                case RideSortType.LevelAsc:
                    dataList.Sort(CompareByLevelAsc);
                    break;
                case RideSortType.LevelDesc:
                    dataList.Sort(CompareByLevelDesc);
                    break;
            }
        }

        private static int CompareByIdAsc(UIRideListItemData l, UIRideListItemData r)
        {
            return CompareByItemIdAsc(l, r);
        }

        private static int CompareByIdDesc(UIRideListItemData l, UIRideListItemData r)
        {
            return CompareByItemIdDesc(l, r);
        }

        /// <summary>
        /// Rank and level sorts in either direction break ties by ascending ride id, so equal ranks
        /// keep an id order.
        /// </summary>
        private static int CompareByRankAsc(UIRideListItemData l, UIRideListItemData r)
        {
            var n = CompareByItemRankAsc(l, r);
            if (n != 0)
            {
                return n;
            }

            n = CompareByItemIdAsc(l, r);
            return n;
        }

        private static int CompareByRankDesc(UIRideListItemData l, UIRideListItemData r)
        {
            var n = CompareByItemRankDesc(l, r);
            if (n != 0)
            {
                return n;
            }

            n = CompareByItemIdAsc(l, r);
            return n;
        }

        private static int CompareByLevelAsc(UIRideListItemData l, UIRideListItemData r)
        {
            var n = CompareByItemLevelAsc(l, r);
            if (n != 0)
            {
                return n;
            }

            n = CompareByItemIdAsc(l, r);
            return n;
        }

        private static int CompareByLevelDesc(UIRideListItemData l, UIRideListItemData r)
        {
            var n = CompareByItemLevelDesc(l, r);
            if (n != 0)
            {
                return n;
            }

            n = CompareByItemIdAsc(l, r);
            return n;
        }


        /// <summary>
        /// Comparers return a difference whose sign gives the order; ids 3 and 7 give -4, putting 3
        /// first.
        /// </summary>
        private static int CompareByItemIdAsc(UIRideListItemData l, UIRideListItemData r)
        {
            return l.rideCharaData.id - r.rideCharaData.id;
        }

        /// <summary>
        /// The descending forms swap the operands, so ids 3 and 7 give 4 and 7 comes first.
        /// </summary>
        private static int CompareByItemIdDesc(UIRideListItemData l, UIRideListItemData r)
        {
            return r.rideCharaData.id - l.rideCharaData.id;
        }

        private static int CompareByItemRankAsc(UIRideListItemData l, UIRideListItemData r)
        {
            return l.rideGrowth.rank - r.rideGrowth.rank;
        }

        private static int CompareByItemRankDesc(UIRideListItemData l, UIRideListItemData r)
        {
            return r.rideGrowth.rank - l.rideGrowth.rank;
        }

        private static int CompareByItemLevelAsc(UIRideListItemData l, UIRideListItemData r)
        {
            return l.rideGrowth.level - r.rideGrowth.level;
        }

        private static int CompareByItemLevelDesc(UIRideListItemData l, UIRideListItemData r)
        {
            return r.rideGrowth.level - l.rideGrowth.level;
        }
    }
}
