using System.Collections.Generic;
using UnityEngine;
using Briletro;

namespace Briletro {
/// <summary>
/// ゲームメインで使用するユーザーのデータ
/// </summary>
public class UserData {

  //! @name メンバ変数
  //@{
  /// <summary>
  ///  現在の通信モード
  /// </summary>
  public SoloMode channelType;

  /// <summary>
  ///  チャンネルID
  /// </summary>
  public int channelId;

  /// <summary>
  ///  インベントリ
  /// </summary>
  public Inventory inventory = new Inventory();
  /// <summary>
  ///  倉庫
  /// </summary>
  public ItemWarehouse warehouse = new ItemWarehouse();

  /// <summary>
  ///  プレゼント
  /// </summary>
  public PresentBox presentBox = new PresentBox();

  /// <summary>
  ///    ゲーム内に関わる所持金データ
  /// </summary>
  public Wallet freeRevive = new Wallet();

  /// <summary>
  ///  絆の会話パラメータデータ
  /// </summary>
  public BondTalkParamData bondTalkParamData = new BondTalkParamData();

  /// <summary>
  /// 友達リストデータ
  /// </summary>
  public FriendListData friendListData = new FriendListData();

  /// <summary>
  /// 友達会話パラメータデータ
  /// </summary>
  public FriendTalkParamData friendTalkParamData = new FriendTalkParamData();

  /// <summary>
  ///   パートナーアクションに関わるユーザー情報
  /// </summary>
  public List<PartnerActionUserData> partnerActionData = new List<PartnerActionUserData>();

  /// <summary>
  ///    使用可能なスタンプリスト
  /// </summary>
  public UsableStampDataList usableStampData = new UsableStampDataList();

  /// <summary>
  ///    使用可能な表情リスト
  /// </summary>
  public UsableEmotionDataList usableEmotionData = new UsableEmotionDataList();

  /// <summary>
  ///    使用可能な顔リスト
  /// </summary>
  public UsableFaceDataList usableFaceData = new UsableFaceDataList();

  /// <summary>
  ///    使用可能な描画順制御なしの髪型リスト
  /// </summary>
  public UsableHairDataList usableHairData = new UsableHairDataList();

  /// <summary>
  ///    使用可能な描画順制御がfrontの髪型リスト
  /// </summary>
  public UsableHairDataList usableFrontHairData = new UsableHairDataList();

  /// <summary>
  ///    使用可能な描画順制御がbackの髪型リスト
  /// </summary>
  public UsableHairDataList usableBackHairData = new UsableHairDataList();

  /// <summary>
  ///    使用可能な追加髪型リスト
  /// </summary>
  public UsableHairDataList usableAddHairData = new UsableHairDataList();

  /// <summary>
  ///    所持キャラクター搭乗リストデータ
  /// </summary>
  public CharacterRideList rideList = new CharacterRideList();

  /// <summary>
  ///    プレゼント受領管理マネージャー
  /// </summary>
  public ReceiptRegisterManager receiptManager = new ReceiptRegisterManager();

  /// <summary>
  ///    現在有効なフィールドバフ情報
  /// </summary>
  public ActiveFieldBuff fieldBuff = new ActiveFieldBuff();

  /// <summary>
  ///  所持コース情報リストの管理クラス
  /// </summary>
  public CourseManager courseManager = null;

  /// <summary>
  ///    現在有効な絆パートナーバフ情報
  /// </summary>
  public ActiveBondBuff bondBuff = new ActiveBondBuff();

  /// <summary>
  ///    現在の絆データ
  /// </summary>
  public ActiveBondData activeBondData;

  /// <summary>
  ///    絆名があるかどうか
  /// </summary>
  public bool receivedActiveBondName;

  /// <summary>
  ///    現在の絆コンテンツのスロット数
  /// </summary>
  public int bondSlot = 0;

	/// <summary>
	// 合成素材枠情報
	/// </summary>
	public ComposeSlotList composeSlotList = new ComposeSlotList();

  /// <summary>
  ///    パートナー情報
  /// </summary>
  public PartnerBuildData partnerBuildData = new PartnerBuildData();



  /// <summary>
  /// Field name kept as spelled, since other code may refer to it.
  /// </summary>
  public AlstCardInventory AlstCardInventroy = new AlstCardInventory();

  //黒アルスト出品上限数
  public int marketExhibitQuota = 0;

  // 現在指定のパーティ
  public int currentPartyId = 0;

  // ブロックリスト
  public UserBlockListData blockList = new UserBlockListData();

  //@}

  public bool IsSoloMode() {
    // Any mode other than SoloMode.Solo counts as not solo.
    return channelType == SoloMode.Solo;
  }
}


/// <summary>
/// Money that is always between 0 and int.MaxValue; negative results are clamped to 0 instead of
/// being rejected.
/// </summary>
public class Wallet {

  //! @name メンバ変数
  //@{

  /// <summary>
  ///    所持金 [N]
  /// </summary>
  public int money;
  //@}
  //! @name パブリック関数
  //@{

  /// <summary>
  /// 金額を直接指定する
  /// </summary>
  public void Set(int value) {
    // Clamp floors negative values at 0; the upper bound int.MaxValue cannot be exceeded by an
    // int.
    money = Mathf.Clamp(value, 0, int.MaxValue);
  }

  /// <summary>
  /// 金額を加える
  /// </summary>
  public void Add(int value) {
    // The increase is limited to the headroom before adding so the sum cannot overflow: with money
    // at int.MaxValue - 5, Add(100) adds 5. A negative value reduces the balance, and the result
    // is clamped at 0.
    Set(money + Mathf.Min(value, (int.MaxValue - money)));
  }

  /// <summary>
  /// 金額を引く
  /// </summary>
  public void Remove(int value) {
    // Taking out more than the balance leaves 0, so call Check first if a short balance must be
    // refused. A very large negative value can overflow before the clamp is applied.
    Set(money - value);
  }

  /// <summary>
  /// 金額が足りているか確認する
  /// </summary>
  public bool Check(int value) {
    // A negative or zero amount always passes, because money never goes below 0.
    return money >= value;
  }

  //@}
}
} // namespace Briletro
