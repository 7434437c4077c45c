using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// Nothing here keeps _isChangeStatus and _diffValue consistent; each is set on its own.
    /// </summary>
    public class UIPartnerStateItemListData
    {
        // ステータスタイプ
        public LegacyUIBuildPartnerWindow.StatusType _statusType;

        // ステータス変動フラグ
        public bool _isChangeStatus;

        // タイトル
        public string _title;

        // 更新前パラメータ表示 (True = 表示, False = 非表示)
        public bool _valueEnable;

        // 差分パラメータ
        public int _diffValue;

        // パラメータ
        public int _value;
    }
}
