/*
 * Tracks which hair ids a player may use and answers unlock queries against master hair data in
 * one of two modes picked by the flag passed to SetUsableHairIds. When the flag is true, a locked
 * HairData counts as unlocked only if its id is in the in-memory list. When it is false, the
 * ForFlag methods read and set per-entry bits in SaveData keyed by bitNum. The id-based overloads
 * fetch every HairData sharing an id and report unlocked if any one of them passes.
 */
using System.Collections.Generic;

namespace Briletro {

/// <summary>
/// 使用可能な髪型リストのクラス
/// </summary>
public class UsableHairDataList {
  //! @name メンバ変数
  //@{
  /// <summary>
  /// ストーリー進行度で開放するかどうか
  /// </summary>
  private bool _storyProgressSeparation = false;
  /// <summary>
  /// 使用可能な髪型リスト
  /// </summary>
  private List<int> _usableList = new List<int>();
  //@}
  //! @name コンストラクタ
  //@{
  /// <summary>
  ///  コンストラクタ
  /// </summary>
  public UsableHairDataList() {

  }
  //@}
  //! @name パブリック関数
  //@{
  /// <summary>
  /// ストーリー進行度で開放するかどうか
  /// 使用可能な髪型リストを設定する
  /// </summary>
  public void SetUsableHairIds(int[] hairIds, bool storyProgressSeparation) {
    // The flag defaults to false, so the ForFlag methods use save-data bits until this is called
    // with true.
    _storyProgressSeparation = storyProgressSeparation;
    // Clearing first makes this call replace the list rather than merge into it; a null array
    // leaves the list empty.
    _usableList.Clear();
    if (hairIds != null) {
      for (int i = 0; i < hairIds.Length; i++) {
        _usableList.Add(hairIds[i]);
      }
    }
  }

  /// <summary>
  /// 使用可能な髪型を追加する
  /// </summary>
  public void AddUsableHairId(int hairId) {
    // Duplicates are not filtered here; AddUsableHairIdForFlag checks IsContain before calling.
    _usableList.Add(hairId);
  }
  #region storyProgressSeparation:true時の処理

  /// <summary>
  /// 使用可能な髪型リストに指定したものが含まれるかどうか
  /// </summary>
  public bool IsContain(int hairId) {
    for (int i = 0; i < _usableList.Count; i++) {
      if (_usableList[i] == hairId)
        return true;
    }

    return false;
  }

  /// <summary>
  /// 髪型がアンロックされているかどうか
  /// </summary>
  /// <param name="hairData">髪型マスターデータ</param>
  public bool IsHairUnlock(HairData hairData) {
    if (hairData == null)
      return false;

    // An entry whose lockFlag is false is always unlocked; only locked entries need their id in
    // the list.
    if (hairData.lockFlag && !IsContain(hairData.id))
      return false;

    return true;
  }
  /// <summary>
  /// 髪型がアンロックされているかどうか
  /// IDは同じだけど、色違いのものがあるので、IDで確認。
  /// </summary>
  public bool IsHairUnlock(int id, MasterHairData masterHairData) {
    bool ret = false;
    // Several HairData entries can share one id, such as colour variants; a null list yields
    // false.
    List<HairData> list = masterHairData.GetListByHairId(id);
    if (list != null) {
      for (int i = 0, count = list.Count; i < count; i++) {
        var hairData = list[i];
        if (IsHairUnlock(hairData)) {
          ret = true;
          break;
        }
      }
    }
    return ret;
  }
  #endregion

  #region storyProgressSeparation:false時の処理

  /// <summary>
  ///  KvsDateから髪型アンロックリストからIDで検索して
  ///  bitnumに対応するフラグをTrueにセットする
  /// </summary>
  public void AddUsableHairIdForFlag(int id, MasterHairData masterHairData, SaveData saveData) {
    // In list mode only the id is recorded, once, and the save-data bits are left untouched.
    if (_storyProgressSeparation) {
      if (!IsContain(id)) {
        AddUsableHairId(id);
      }
      return;
    }

    List<HairData> list = masterHairData.GetListByHairId(id);
    if (list != null) {
      for (int i = 0, count = list.Count; i < count; i++) {
        var hairData = list[i];
        // Every variant's bit is set, so all entries sharing the id unlock together.
        saveData.SetHairUnlockFlag(hairData.bitNum, true);
      }
    }
  }

  /// <summary>
  /// 髪型がアンロックされているかどうか
  /// </summary>
  /// <param name="hairData">髪型マスターデータ</param>
  public bool IsHairUnlockForFlag(HairData hairData, SaveData saveData) {
    // List mode ignores saveData entirely.
    if (_storyProgressSeparation) {
      return IsHairUnlock(hairData);
    }
    if (hairData == null)
      return false;
    // Same rule as IsHairUnlock, but it reads the save-data bit for this entry's bitNum instead of
    // the id list.
    if (hairData.lockFlag && !saveData.IsHairUnlockFlag(hairData.bitNum))
      return false;

    return true;
  }

  /// <summary>
  /// 髪型がアンロックされているかどうか
  /// IDは同じだけど、bitNumの違うものがある可能性を考慮して、IDで確認。
  /// </summary>
  public bool IsHairUnlockForFlag(int id, MasterHairData masterHairData, SaveData saveData) {
    if (_storyProgressSeparation) {
      return IsHairUnlock(id, masterHairData);
    }

    bool ret = false;
    List<HairData> list = masterHairData.GetListByHairId(id);
    if (list != null) {
      for (int i = 0, count = list.Count; i < count; i++) {
        var hairData = list[i];
        // One unlocked variant is enough for the whole id to count as unlocked.
        if (IsHairUnlockForFlag(hairData, saveData)) {
          ret = true;
          break;
        }
      }
    }
    return ret;
  }
  #endregion
  //@}
}
} // namespace Briletro
