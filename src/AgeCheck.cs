/*
 * Drives an age-verification dialog sequence for the web shop by polling web API requests and
 * popup answers on each call to Update. Open records the credentials and starts a request asking
 * whether verification is needed. Update reads that answer, then moves the mode through popups
 * that branch on yes or no, and may send an adult registration request. Every path through Update
 * ends by setting finished, with goGemShop telling the caller whether to proceed. The popup field
 * holds one window at a time, destroyed before the next opens, and Release tears it down.
 */
using UnityEngine;

namespace Briletro
{
		public class AgeCheck {
				/// <summary>
				/// The popup currently on screen, or null; IsShow and the mode handlers in Update
				/// all read it.
				/// </summary>
				private UIPopupWindow popup;
				private Message shopMessage;
				//接続中モード
				private enum selectmode {
						NONE,
						ADULT_CHECK,

						CONFIRM_ADULT,	//大人確認
						PARENT_AGREE,	//親確認
				}
				/// <summary>
				/// Starts at the default NONE, where the switch in Update does nothing; in the
				/// shown code only the display-flag answer moves it to ADULT_CHECK.
				/// </summary>
				private selectmode mode;
				private Authenticate _auth;
				private GameConfigData _gameConfigData;

				//WebShopMenuとの連携用
				public WebShopMenu.StateId returnState;
				public bool finished;//処理を終了する時にTRUE
				public bool goGemShop;//処理が終了したら年齢確認ファイルの送信画面に遷移するときTRUE
				//webAPI
				WebAPIWrapper webAPI_displayAgeVerification;	//年齢確認ファイルを送信する必要があるか取得
				WebAPIWrapper webAPI_getAgeVerificationCode;	//年齢確認のURLを貰うAPIを叩く
				WebAPIWrapper webAPI_registAgeVerificationCode;	//年齢確認のコードを送信するAPI

				//コンストラクタ
				public AgeCheck(Message message) {
						this.shopMessage = message;
				}

				//大人確認アラートを開く
				private void OpenAdultCheck() {
						popup = UIPopupWindow.createNewPopupWindow(UIPopupWindow.POPUPWINDOW_TYPE.SCROLLABLE_MESSAGE_AND_BUTTON);
						popup.setTitle(shopMessage.GetMessage(71));
						popup.setText(shopMessage.GetMessage(72));
						popup.addCommandWithSE(shopMessage.GetMessage(70), UIGlobal.BUTTON_NO_COLOR, 1004);
						popup.addCommandWithSE(shopMessage.GetMessage(69), UIGlobal.BUTTON_YES_COLOR, 1004);
						popup.setEnableAlertBack(true);
						UIGlobal.uiManager.instantiateAndAdd(popup);
				}

				//本人確認アラートを開く
				private void OpenConfirmAdult() {
						popup = UIPopupWindow.createNewPopupWindowWithNoYes(shopMessage.GetMessage(73), shopMessage.GetMessage(74), shopMessage.GetMessage(78), shopMessage.GetMessage(77));
						popup.setEnableAlertBack(true);
						UIGlobal.uiManager.instantiateAndAdd(popup);
				}

				//親確認アラートを開く
				private void OpenParentAgree() {
						popup = UIPopupWindow.createNewPopupWindowWithNoYes(shopMessage.GetMessage(75), shopMessage.GetMessage(76), shopMessage.GetMessage(78), shopMessage.GetMessage(77));
						popup.setEnableAlertBack(true);
						UIGlobal.uiManager.instantiateAndAdd(popup);
				}


				/// <summary>
				/// A getResult of -1 means no button has been pressed yet, so nothing changes until
				/// a later call. For example, a successful display request whose
				/// is_display_age_verification is true opens the adult-check popup. A result of 1
				/// there swaps it for the confirm popup, and a second 1 starts the registration
				/// request. That request's success is read at the top of a later call and sets
				/// goGemShop true.
				/// </summary>
				public void Update() {
						//年齢確認コードの送信
						if (webAPI_registAgeVerificationCode != null) {
								// waitConnect false means the request has completed; both success
								// and failure finish the flow, and clearing the wrapper makes its
								// result handled only once.
								if (!webAPI_registAgeVerificationCode.waitConnect) {
										if (!webAPI_registAgeVerificationCode.successed) {
												finished = true;
												goGemShop = false;
										} else {
												finished = true;
												goGemShop = true;
										}
										webAPI_registAgeVerificationCode = null;
								}
						}
						//表示フラグを確認
						if (webAPI_displayAgeVerification != null) {
								if (!webAPI_displayAgeVerification.waitConnect) {
										if (!webAPI_displayAgeVerification.successed) {
												finished = true;
												goGemShop = false;
										} else {
												// True means the user must answer the age popups;
												// false finishes straight to the shop.
												bool ret = webAPI_displayAgeVerification.getBool("is_display_age_verification");
												if (ret) {
														OpenAdultCheck();
														mode = selectmode.ADULT_CHECK;
												} else {
														finished = true;
														goGemShop = true;
												}
										}
										webAPI_displayAgeVerification = null;
								}
						}
#region ADULT_CHECK
						switch (mode) {
								case selectmode.ADULT_CHECK:
										if (popup != null) {
												int ret = popup.getResult();
												if (ret != -1) {
														// Suspending first makes IsShow report false at
														// once, before the window is destroyed.
														hidePopupButton();
														if (ret == 1) {//はい
																//年齢入力を促すポップアップ
																popup.setDestroyImmediately();
																popup = null;
																mode = selectmode.CONFIRM_ADULT;
																OpenConfirmAdult();
														} else if (ret == 0) {//いいえ
																//親確認を促すポップアップ
																popup.setDestroyImmediately();
																popup = null;
																// Answering no here does not end the flow; the
																// parent-consent popup decides the outcome.
																mode = selectmode.PARENT_AGREE;
																OpenParentAgree();
														}
												}
										}
										break;
								#endregion
								#region CONFIRM_ADULT
								case selectmode.CONFIRM_ADULT:
										if (popup != null) {
												int ret = popup.getResult();
												if (ret != -1) {
														hidePopupButton();
														if (ret == 1) {//はい
																popup.setDestroyImmediately();
																popup = null;
																//webAPI実行
																StartRegisterAgeCerificationCode();
																//このままひっそりとUpdateの先頭に行く。
														} else if (ret == 0) {//いいえ
																popup.setDestroyImmediately();
																popup = null;
																//終了
																finished = true;
																goGemShop = false;
														}
												}
										}
										break;
								#endregion
								#region PARENT_AGREE
								case selectmode.PARENT_AGREE:
										if (popup != null) {
												int ret = popup.getResult();
												if (ret != -1) {
														hidePopupButton();
														if (ret == 1) {//はい
																popup.setDestroyImmediately();
																popup = null;
																//終了
																finished = true;
																goGemShop = true;
														} else if (ret == 0) {//いいえ
																popup.setDestroyImmediately();
																finished = true;
																goGemShop = false;
																popup = null;
														}
												}
										}
										break;
								#endregion
						}

				}
				#region 外部呼出

				//開く時に
				public void Open(Authenticate auth, GameConfigData gameConfigData) {
					// Kept because the registration request started later reuses them.
					_auth = auth;
					_gameConfigData = gameConfigData;
					//年齢確認を行います前に、年齢確認を実行しないといけないかどうか確認する。
					webAPI_displayAgeVerification = new WebAPIWrapper();
					webAPI_displayAgeVerification.Start(eWebAPIName.getDisplayAgeVerification, _auth, _gameConfigData);
					// Reset so a caller polling finished does not see the outcome of an earlier
					// run.
					finished = false;
					goGemShop = false;
				}

				//閉じる時に
				public void Release() {
						// Clears both flags and destroys any open popup.
						finished = false;
						goGemShop = false;
						if (popup != null) {
								popup.setDestroyImmediately();
								popup = null;
						}
				}

				//年齢確認を行います前に、年齢確認を実行しないといけないかどうか確認する API
				public void StartDisplayAgeVerification() {
						webAPI_displayAgeVerification = new WebAPIWrapper();
						// Passes null for both auth and config, unlike the request started by
						// Open.
						webAPI_displayAgeVerification.Start(eWebAPIName.getDisplayAgeVerification, null, null);
				}

				//年齢確認のURLを貰うAPI
				public void StartGetAgeVerificationCode() {
						webAPI_getAgeVerificationCode = new WebAPIWrapper();
						webAPI_getAgeVerificationCode.Start(eWebAPIName.getDisplayAgeVerification, _auth, _gameConfigData);
				}

				//年齢確認のコードを送信するAPI
				public void StartRegisterAgeCerificationCode() {
						// Keys and values are parallel arrays: index 0 sends adult_flg = 1 and
						// index 1 sends redisplay_flg = 0.
						string[] ageKeyName = new string[2];
						int[] ageValueint = new int[2];
						ageKeyName[0] = "adult_flg";
						ageValueint[0] = 1;
						ageKeyName[1] = "redisplay_flg";
						ageValueint[1] = 0;
						webAPI_registAgeVerificationCode = new WebAPIWrapper();
						webAPI_registAgeVerificationCode.Start(eWebAPIName.registerAgeVerificationCode, _auth, _gameConfigData, null, null, ageKeyName, ageValueint);
				}
				/// <summary>
				/// Suspends rather than destroys, so the callers in Update destroy the popup
				/// afterwards; a null popup is ignored.
				/// </summary>
				private void hidePopupButton() {
						if(popup != null) {
								popup.setSuspendImmediately();
						}
				}

				//ポップアップ表示フラグ
				public bool IsShow() {
						// True only while a popup exists and has not been suspended by
						// hidePopupButton.
						return (popup != null && !popup.getSuspendFlag());
				}
		}
		#endregion
}
