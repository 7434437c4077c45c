using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Webショップ画面 (WebShopMode): the shop opened from the side menu (gacha) or the system menu
	/// (exchange). Buying gems first runs the age check (AgeCheck): a player who says he is not an
	/// adult goes on only with a parent's consent, and one who cancels goes back to the state he
	/// came from. Only then is the device store asked (PurchaseMain); when it does not take the
	/// payment, the shop says so and nothing is bought.
	/// </summary>
	public partial class WebShopMenu : IScene
	{
		public enum StateId
		{
			Null,
			Load,
			Init,
			Update,
			SelectCourse,
			GachaSingleDetail,
			GachaContinuousDetail,
			WaitGachaExec,
			WaitFirstMovieTouch,
			WaitLoadSecondMovie,
			WaitSecondMovieTouchOrFinish,
			WaitSecondMovieFadeOut,
			WaitReward,
			WaitRewardFadeOut,
			GachaResultView,
			GachaResultViewConfirm,
			AgeCheck,
			ConfirmBuyGem,
			WaitPurchase,
			PurchaseAlert,
			Release,
		}

		//! 課金できなかった時の文言 (shop message table).
		public const int MessagePurchaseFailedTitle = 80;
		public const int MessagePurchaseFailed = 81;

		private StateId _state;
		private FieldContext _fieldContext;
		private Authenticate _auth;
		private GameConfigData _gameConfigData;
		private AgeCheck _ageCheck;
		private PurchaseMain _purchaseMain;
		private UIPopupWindow _alert;
		private string _gemProductId;

		public Message shopMessage;
		public UserData userData;
		public SaveData saveData;
		public WebShopBootType bootType;

		public void Start(FieldContext fieldContext, WebShopBootType bootType, Authenticate auth, GameConfigData gameConfigData, UserData userData, SaveData saveData, Purchaser purchaser)
		{
			_fieldContext = fieldContext;
			this.bootType = bootType;
			_auth = auth;
			_gameConfigData = gameConfigData;
			this.userData = userData;
			this.saveData = saveData;
			shopMessage = fieldContext.messageResource.shopMessage;
			_ageCheck = new AgeCheck(shopMessage);
			_purchaseMain = new PurchaseMain(purchaser);
			SetState(StateId.Load);
		}

		public void SetState(StateId state)
		{
			_state = state;
		}

		public StateId GetStateId()
		{
			return _state;
		}

		public bool IsFinished()
		{
			return _state == StateId.Null;
		}

		public void Destroy()
		{
			DestroyProductWindows();
			_ageCheck.Release();
			if (_alert != null)
			{
				_alert.setDestroyImmediately();
				_alert = null;
			}
		}

		//! 閉じる (the screen finishes on its next Update).
		public void Close()
		{
			SetState(StateId.Release);
		}

		//! ジェムを買う: the age check comes first; from Update only.
		public bool StartBuyGem(string productId)
		{
			if (_state != StateId.Update)
			{
				return false;
			}
			_gemProductId = productId;
			_ageCheck.returnState = _state;
			_ageCheck.Open(_auth, _gameConfigData);
			SetState(StateId.AgeCheck);
			return true;
		}

		public void Update()
		{
			switch (_state)
			{
			case StateId.Load:
				CreateProductWindows();
				SetState(StateId.Init);
				break;
			case StateId.Init:
				StateInit();
				break;
			case StateId.Update:
				StateUpdate();
				break;
			case StateId.AgeCheck:
				StateAgeCheck();
				break;
			case StateId.ConfirmBuyGem:
				_purchaseMain.StartPurchase(_gemProductId);
				_fieldContext.connectingIcon.Show();
				SetState(StateId.WaitPurchase);
				break;
			case StateId.WaitPurchase:
				StateWaitPurchase();
				break;
			case StateId.PurchaseAlert:
				if (_alert.getResult() != -1)
				{
					_alert.setSuspendImmediately();
					SetState(StateId.Update);
				}
				break;
			case StateId.Release:
				Destroy();
				SetState(StateId.Null);
				break;
			}
		}

		private void StateAgeCheck()
		{
			_ageCheck.Update();
			if (!_ageCheck.finished)
			{
				return;
			}
			bool goGemShop = _ageCheck.goGemShop;
			_ageCheck.Release();
			SetState(goGemShop ? StateId.ConfirmBuyGem : _ageCheck.returnState);
		}

		private void StateWaitPurchase()
		{
			if (!_purchaseMain.IsFinished())
			{
				return;
			}
			_fieldContext.connectingIcon.Hide();
			if (_purchaseMain.GetStateId() == PurchaseMain.StateId.Succeeded)
			{
				// The gems come with the server's inventory update, not from the store's answer.
				SetState(StateId.Update);
				return;
			}
			ShowAlert(shopMessage.GetMessage(MessagePurchaseFailedTitle), shopMessage.GetMessage(MessagePurchaseFailed));
			SetState(StateId.PurchaseAlert);
		}

		private void ShowAlert(string title, string msg)
		{
			if (_alert == null)
			{
				_alert = UIPopupWindow.createNewPopupWindowWithOK(title, msg, _fieldContext.messageResource.commonMessage.GetMessage(101));
				_alert.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(_alert);
			}
			else
			{
				_alert.resume();
			}
			_alert.setTitle(title);
			_alert.setText(msg);
		}

		//! 課金できなかった理由 (valid after a purchase failed).
		public StorePurchaseFailureReason GetPurchaseFailureReason()
		{
			return _purchaseMain.failureReason;
		}

		// ---- ガチャ (the gacha page and its result window read these) ----

		//! ガチャ一覧 (GachaListEvent).
		public GachaDataList gachaDataList = new GachaDataList();
		//! チュートリアル中のガチャ (null: 通常).
		public FieldTutorialContext tutorialContext;
		//! ジェムが足りなかった (続けて引く時, 買う代わりにジェムショップへ).
		public bool LackGemFlag;
		public bool waitGachaListConnect;
		public bool waitGachaDetailConnect;
		//! 続けて引くが押された.
		public bool continueButtonFlag;
		public int continuePrice;
		public int nextStepContinuous;
		//! ショップの窓 (ページ); 作った所が置く.
		public LegacyUIProductWindows productWindows;
		private string _confirmText;

		//! 続けて引く時の確認の文言.
		public void SetConfirmText(string text)
		{
			_confirmText = text;
		}

		public string GetConfirmText()
		{
			return _confirmText;
		}

		/// <summary>
		/// ゲームサーバーのガチャを引けるか: it is in the list, not sold out and not ended.
		/// </summary>
		public bool IsGameServerGachaPurchaseAvailable(int gachaId)
		{
			GachaData data = gachaDataList.records.Find(d => d.gacha_id == gachaId);
			return data != null && data.gachaParam.gameServerGachaFlag && !data.soldoutFlag && !data.gachaParam.GachaEnd;
		}

		//! ガチャ詳細の取得待ちか.
		public bool WaitGachaDetail()
		{
			return waitGachaDetailConnect;
		}

		//! ジェムが足りない時: 引かずにジェムショップのページへ.
		public void SimulateSendGachaLackGem()
		{
			if (productWindows != null)
			{
				productWindows.ChangePage((int)LegacyUIProductWindows.PAGE.GemShop, true);
			}
			SetState(StateId.Update);
		}

		//! 結果からガチャのページへ戻る.
		public void TransitionResultToGacha()
		{
			if (productWindows != null)
			{
				productWindows.ChangePage((int)LegacyUIProductWindows.PAGE.Gacha, true);
			}
			SetState(StateId.Update);
		}

		//! 受け取れる報酬の一覧を読み直す (ログインボーナスの商品が買われた後). The web API lists none yet.
		public void StartGetObtainableRewardList()
		{
		}

		public void OnRecvGachaListEvent(GachaListEvent packet)
		{
			gachaDataList.Set(packet.GachaList);
			waitGachaListConnect = false;
		}

		// ---- コースショップ ----

		//! 処理中か (一覧の操作を受けない): only Update and the course choice take presses.
		public bool isBusy()
		{
			return _state != StateId.Update && _state != StateId.SelectCourse;
		}

		//! スタンプカードを閉じるのを待っているか; this shop shows no stamp card.
		public bool isWaitCloseStampCard()
		{
			return false;
		}

		//! コースショップの脇のメニュー (the footer stands in for it).
		public void OpenCourseShopSideMenu()
		{
			if (productWindows != null && productWindows.FooterButtonGroupRectTransform != null)
			{
				productWindows.FooterButtonGroupRectTransform.gameObject.SetActive(true);
			}
		}

		//! ページを離れる時: コースの選択は終わり.
		public void CloseGemShopSideMenu()
		{
			if (_state == StateId.SelectCourse)
			{
				SetState(StateId.Update);
			}
		}

		// ---- ショップの窓 (LegacyUIProductWindows: its pages, its frame) ----

		//! 窓を置く画面.
		public const int CanvasId = 14;
		//! 下の釦の文言 (ページの順: ガチャ, ショップ, 交換所, ジェム), 閉じる (shop message table).
		public const int MessagePageNameTop = 90;
		public const int MessageClose = 94;

		private LegacyUICreator _uiCreator = new LegacyUICreator();
		private ResourceCache _resourceCache = new ResourceCache();

		//! 窓を作る: the pages come to life on the engine's next frame (their Start).
		private void CreateProductWindows()
		{
			GameObject go = new GameObject("ProductWindows");
			RectTransform rectTransform = go.AddComponent<RectTransform>();
			rectTransform.SetParent(UICanvasManager.getInstance().getCanvas(CanvasId).canvasTransform, false);
			rectTransform.SetAnchor(RectTransformAnchor.Center);
			rectTransform.anchoredPosition = new Vector2(0f, WebShopDefine.PRODUCT_WINDOW_BACKGROUND_IMAGE_SIZE_Y * 0.5f);
			productWindows = go.AddComponent<LegacyUIProductWindows>();
			productWindows.SetShopInformation(this, _fieldContext, null, shopMessage, _auth, null, null, _fieldContext.characterManager);
			productWindows.MoneyHeader = new UIMoneyHeader(rectTransform, _uiCreator, userData.inventory);
			productWindows.GemShopProductDataList = CreateGemShopProductDataList(GlobalData.masterDatas.masterGemShop);
			productWindows.CreateBasePages();
			string[] pageNames = new string[(int)LegacyUIProductWindows.PAGE.GachaResult];
			for (int i = 0; i < pageNames.Length; i++)
			{
				pageNames[i] = shopMessage.GetMessage(MessagePageNameTop + i);
			}
			productWindows.CreateFrame(_uiCreator, _fieldContext.messageResource.fieldMessage.GetMessage(10104), pageNames, shopMessage.GetMessage(MessageClose));
		}

		//! ジェムの商品 (ジェムショップのマスター): its store product id, its name and its price.
		public static WebShopProductData[] CreateGemShopProductDataList(MasterGemShop master)
		{
			WebShopProductData[] list = new WebShopProductData[master.records.Length];
			for (int i = 0; i < list.Length; i++)
			{
				GemShopData data = master.records[i];
				list[i] = new WebShopProductData { productIdString = data.productId, name = data.name, costText = "¥" + data.price, informationId = data.informationId, bannerId = data.bannerId };
			}
			return list;
		}

		//! ページが動き出したら (結果のページの演出を用意して) 最初のページ: 交換 (Change) なら交換所, ほかはガチャ.
		private void StateInit()
		{
			LegacyUIGachaResultWindow resultWindow = productWindows.LegacyUIGachaResultWindow;
			if (resultWindow.GetGachaMain() == null)
			{
				return;
			}
			resultWindow.CreateObjects(_uiCreator);
			resultWindow.PreparedInAdvance(UICanvasManager.getInstance().getCanvas(CanvasId), _uiCreator, _resourceCache);
			productWindows.ChangePage((int)(bootType == WebShopBootType.Change ? LegacyUIProductWindows.PAGE.Exchange : LegacyUIProductWindows.PAGE.Gacha), false);
			SetState(StateId.Update);
		}

		//! 下の釦: ページを替える, 閉じる.
		private void StateUpdate()
		{
			int page = productWindows.GetPushedFooterPage();
			if (page >= 0)
			{
				SoundManager.PlaySE(1004);
				productWindows.ChangePage(page, true);
				return;
			}
			if (productWindows.CloseButton.GetPushedFlag() || KeyConfig.ActionBackDown())
			{
				SoundManager.PlaySE(1001);
				Close();
			}
		}

		private void DestroyProductWindows()
		{
			if (productWindows == null)
			{
				return;
			}
			productWindows.DestroyObject();
			Object.Destroy(productWindows.gameObject);
			productWindows = null;
		}
	}
}
