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
			case StateId.WaitGachaExec:
			case StateId.WaitFirstMovieTouch:
			case StateId.WaitLoadSecondMovie:
			case StateId.WaitSecondMovieTouchOrFinish:
			case StateId.WaitSecondMovieFadeOut:
			case StateId.WaitReward:
			case StateId.WaitRewardFadeOut:
			case StateId.GachaSingleDetail:
			case StateId.GachaResultView:
			case StateId.GachaContinuousDetail:
			case StateId.GachaResultViewConfirm:
				UpdateGacha();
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

		/// <summary>
		/// ゲームサーバーのガチャ一覧: each is paid with its cost item (the in-game currency), one a
		/// draw: a single draw costs one, a continuous draw as many as it draws (set 0 single, 1
		/// continuous).
		/// </summary>
		public void OnRecvGachaListEvent(GachaListEvent packet)
		{
			GachaParam[] list = packet.GachaList ?? new GachaParam[0];
			foreach (GachaParam param in list)
			{
				param.gameServerGachaFlag = true;
				param.ticketId = param.CostItemMstId;
				param.OncePrice = 1;
				param.ContinuationPrice = param.Continuation;
				param.GachaSetId_Once = 0;
				param.GachaSetId_Continuation = 1;
				param.noContinuous = param.Continuation <= 1;
			}
			gachaDataList.Set(list);
			waitGachaListConnect = false;
		}

		//! ガチャ一覧を聞く (GachaListEvent で答える).
		public void RequestGachaList()
		{
			waitGachaListConnect = true;
			_fieldContext.sendBuffer.SendGachaList();
		}

		//! ガチャが足りない時の文言 (shop message table).
		public const int MessageGachaCostShort = 95;
		public const int MessageGachaFailed = 96;

		private GachaExecEvent _gachaExecEvent;

		/// <summary>
		/// ガチャを引く (the gacha page's buttons), from Update only. A game-server gacha is paid with
		/// its cost item: with fewer in the bag than the draw costs, the shop says so and nothing is
		/// sent. Otherwise the result page comes up and the draw is sent.
		/// </summary>
		public bool StartGacha(GachaData data, bool continuous)
		{
			if (_state != StateId.Update)
			{
				return false;
			}
			GachaParam param = data.gachaParam;
			int price = continuous ? param.ContinuationPrice : param.OncePrice;
			if (param.gameServerGachaFlag && userData.inventory.bag.CheckExistCountByMstId(param.ticketId) < price)
			{
				ShowAlert(shopMessage.GetMessage(MessagePurchaseFailedTitle), shopMessage.GetMessage(MessageGachaCostShort));
				SetState(StateId.PurchaseAlert);
				return false;
			}
			LegacyUIGachaResultWindow resultWindow = productWindows.LegacyUIGachaResultWindow;
			int gachaSetId = continuous ? param.GachaSetId_Continuation : param.GachaSetId_Once;
			resultWindow.SetGachaMainInformation(continuous, param, gachaSetId, price);
			resultWindow.InitializeGachaSkipFlag();
			GachaMain gachaMain = resultWindow.GetGachaMain();
			gachaMain.selectedLimited = data.limitedGachaFlag;
			gachaMain.LimitedRemain = continuous ? data.remainContinuous : data.remainOnce;
			productWindows.ReservedClickedGachaData = new GachaClickedResult(data, continuous, gachaSetId);
			productWindows.ChangePage((int)LegacyUIProductWindows.PAGE.GachaResult, true);
			_gachaExecEvent = null;
			if (param.gameServerGachaFlag)
			{
				UniqueItemData ticket = userData.inventory.bag.GetItemDataByMstId(param.ticketId);
				_fieldContext.sendBuffer.SendGachaExec(ticket != null ? ticket.uniqueId : 0, param.GachaId, gachaSetId, _gameConfigData);
			}
			else
			{
				_fieldContext.sendBuffer.SendBuyGacha(param.GachaId, gachaSetId, _auth.GetAuthToken());
			}
			SetState(StateId.WaitGachaExec);
			return true;
		}

		public void OnRecvGachaExecEvent(GachaExecEvent packet)
		{
			_gachaExecEvent = packet;
		}

		private UIPopupWindow _confirm;

		//! 引いてから結果までの状態: the result page drives each (LegacyUIGachaResultWindow.State*).
		private void UpdateGacha()
		{
			LegacyUIGachaResultWindow resultWindow = productWindows.LegacyUIGachaResultWindow;
			GachaMain gachaMain = resultWindow.GetGachaMain();
			FieldMessageResource messageResource = _fieldContext.messageResource;
			switch (_state)
			{
			case StateId.WaitGachaExec:
				// The result page must be up (its buttons made) before the draw is shown on it.
				if (_gachaExecEvent == null || !resultWindow.IsPlayable())
				{
					return;
				}
				if (_gachaExecEvent.Result != GachaResult.Success)
				{
					_gachaExecEvent = null;
					productWindows.ChangePage((int)LegacyUIProductWindows.PAGE.Gacha, true);
					ShowAlert(shopMessage.GetMessage(MessagePurchaseFailedTitle), shopMessage.GetMessage(MessageGachaFailed));
					SetState(StateId.PurchaseAlert);
					return;
				}
				gachaMain._gachaRewards = _gachaExecEvent.Rewards ?? new GachaRewardParam[0];
				gachaMain._gachaRewardCount = gachaMain._gachaRewards.Length;
				gachaMain.gachaTotalCount = _gachaExecEvent.GachaCount;
				_gachaExecEvent = null;
				resultWindow.StateWaitLoadFirstMovie();
				break;
			case StateId.WaitFirstMovieTouch:
				resultWindow.StateWaitFirstMovieTouch();
				break;
			case StateId.WaitLoadSecondMovie:
				resultWindow.StateWaitLoadSecondMovie();
				break;
			case StateId.WaitSecondMovieTouchOrFinish:
				resultWindow.StateWaitSecondMovieTouchOrFinish();
				break;
			case StateId.WaitSecondMovieFadeOut:
				resultWindow.StateWaitSecondMovieFadeOut(gachaMain._gachaContinuation);
				break;
			case StateId.WaitReward:
				resultWindow.StateWaitReward();
				break;
			case StateId.WaitRewardFadeOut:
				if (gachaMain._gachaContinuation)
				{
					resultWindow.StateWaitRewardFadeOutContinuous();
				}
				else
				{
					resultWindow.StateWaitRewardFadeOutSingle(messageResource, GlobalData.masterDatas, _uiCreator);
				}
				break;
			case StateId.GachaSingleDetail:
				resultWindow.StateGachaSingleDetail(null);
				break;
			case StateId.GachaResultView:
				resultWindow.StateGachaResultView(messageResource, null, GlobalData.masterDatas, _uiCreator);
				break;
			case StateId.GachaContinuousDetail:
				resultWindow.StateGachaContinuousDetail();
				break;
			case StateId.GachaResultViewConfirm:
				if (_confirm == null)
				{
					_confirm = UIPopupWindow.createNewPopupWindowWithNoYes(shopMessage.GetMessage(90), _confirmText ?? "", messageResource.commonMessage.GetMessage(103), messageResource.commonMessage.GetMessage(102));
					UIGlobal.uiManager.instantiateAndAdd(_confirm);
				}
				else if (_confirm.getSuspendFlag())
				{
					_confirm.resume();
				}
				resultWindow.StateGachaResultViewConfirm(_fieldContext, _confirm, _auth, _gameConfigData);
				break;
			}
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
		public void CloseCourseShopSideMenu()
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
			if (_confirm != null)
			{
				_confirm.setDestroyImmediately();
				_confirm = null;
			}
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
