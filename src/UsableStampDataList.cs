using UnityEngine;
using System.Collections.Generic;

namespace Briletro {
/// <summary>
/// 使用可能なスタンプリストのクラス
/// </summary>
public class UsableStampDataList {
  //! @name メンバ変数
  //@{

  private List<int> usableStampIDList;
  //@}

  //! @name コンストラクタ
  //@{
  /// <summary>
  ///  コンストラクタ
  /// </summary>
  public UsableStampDataList() {
    this.usableStampIDList = new List<int>(); 
  }
  //@}

  //! @name パブリック関数
  //@{
  
  /// <summary>
  ///   使用可能なスタンプリストを設定する
  /// </summary>
  public void SetUsableStampIDAry(int[] _stampIDAry) {

    this.usableStampIDList.Clear();

    // Unlike the hair list, a null array is not skipped here.
    foreach (int stampID in _stampIDAry) {
      this.usableStampIDList.Add(stampID);
    }
  }

  /// <summary>
  ///   使用可能なスタンプを追加する
  /// </summary>
  public void AddUsableStampID(int _stampID) {
    // No duplicate check; IsContain still works with repeats.
    this.usableStampIDList.Add(_stampID);
  }

  /// <summary>
  /// 使用可能なスタンプリストに指定したものが含まれるかどうか
  /// </summary>
  public bool IsContain(int _findId) {

    for (int i=0; i<this.usableStampIDList.Count; ++i) {
      int itemId = this.usableStampIDList[i];
      if (itemId == _findId) {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// アンロックされているかどうか
  /// StampDataの内容をもとに判定する
  /// </summary>
  public bool IsStampUnlock(StampData stampData) {

    // An ID missing from the master data counts as locked.
    if (stampData == null)
      return false;

    //lockFlagがOffだったら、絶対アンロックされている。
    if (stampData.lockFlag == false) {
      return true;
    }

    //lockFlagがONの時、
    //ゲームデータ（usableStampIDList）に開放済みのアイテムIDが登録されていたらアンロック
    if (stampData.lockFlag == true && this.IsContain(stampData.id)) { 
      return true;
    }

    return false;
  }

  /// <summary>
  /// アンロックされているかどうか
  /// IDをもとに判定する
  /// </summary>
  public bool IsStampUnlock(int id, MasterStampData masterStampData) {
    // The result is whatever IsStampUnlock(StampData) returns for the lookup, so an unknown ID is
    // treated as locked.
    StampData stampData = masterStampData.GetById(id);
    return IsStampUnlock(stampData);
  }
  //@}
}
} // namespace Briletro
