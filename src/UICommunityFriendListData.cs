using UnityEngine;
using System;

namespace Briletro
{
    public class UICommunityFriendListData
    {
        private const int LOGIN_SERVER_INDEX = 1;

        public int FriendID;

        public FriendState friendState;

        public int PartnerID;

        public string Name;

        public DateTime LastPlayDate;

        public long LastMsgDate;

        public int UnReadMsgNum;

        public string MoodMsg;

        public LoginStatus LoginState;

        /// <summary>フレンドリストのログイン状態ステータス</summary>
        public enum LoginStatus
        {
            Login,
            Logout,
            /// <summary>
            /// Set only when the server index is negative.
            /// </summary>
            Unkowon,
        }

        public UICommunityFriendListData()
        {
        }

        public UICommunityFriendListData(FriendListDataElement _data, long diff)
        {
            this.SetData(_data, diff);
        }

        /// <summary>
        /// Overwrites every field from the element, so one instance can be refilled with new data.
        /// </summary>
        public void SetData(FriendListDataElement _data, long diff)
        {
            this.FriendID = _data.Param.BaseParam.FriendId;
            this.friendState = _data.Param.BaseParam.State;
            this.PartnerID = _data.Param.BaseParam.PartnerId;
            this.Name = _data.Param.BaseParam.Name;
            // Only the last play time is converted to local time using diff; LastMsgDate below
            // keeps the raw universal-time ticks.
            this.LastPlayDate = TimeUtil.UtcTime2LocalTime(_data.Param.InOutTime.ticksOfUniversalTime, diff);
            this.LastMsgDate = _data.Param.LastUnreadTalkTime.ticksOfUniversalTime;
            this.UnReadMsgNum = _data.UnReadNum;
            this.MoodMsg = _data.Param.Mood;
            // Any server index of 1 or above counts as logged in, 0 as logged out, and anything
            // below 0 falls through to Unkowon.
            if (LOGIN_SERVER_INDEX <= _data.Param.ServerIndex)
            {
                this.LoginState = LoginStatus.Login;
            }
            else if (_data.Param.ServerIndex == 0)
            {
                this.LoginState = LoginStatus.Logout;
            }
            else
            {
                this.LoginState = LoginStatus.Unkowon;
            }
        }
	}
}
