/*
 * Runs the box gacha menu as a state machine that Update drives once per frame. Start stores its
 * dependencies and enters Load, which builds one UIBoxGachaData per step from master data and
 * requests each step's item list in turn. Init then creates the panels and picks the starting
 * step. Server replies arrive through the OnRecv methods, which store packets or switch states.
 * The trade, alert and confirm popups are created once and then resumed; each waiting state polls
 * its popup until it has a result, suspends it and moves on. BackRootMenu starts the close
 * animations, and StateRelease tears everything down once they finish, leaving the state Null so
 * IsFinished reports true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	public class BoxGachaMenuMain : ISidePanelMenu, UIControllableObserverListner, IPostUpdateable, IScene
	{
		/// <summary>
		/// These are the same values Load passes as the first argument to its two UIBoxGachaSetData
		/// entries.
		/// </summary>
		private const int BoxGachaSetSingleId = 1;
		private const int BoxGachaSetContinuousId = 2;
		/// <summary>
		/// Null is the enum's first member, so the state is Null both before Start and after
		/// StateRelease finishes.
		/// </summary>
		private BoxGachaMenuMain.StateId _state;
		private FieldMessageResource _message;
		private MasterDatas _masterDatas;
		private SaveData _saveData;
		private UserData _userData;
		private LegacyUICreator _uiCreator;
		private bool _bootSystemMenu;
		private FieldContext _fieldContext;
		private UIControllableObserver _uiObserver;
		private UICanvas _uiCanvas;
		private LegacyUIBoxGachaRewardItemList _uiBoxGachaRewardItemList;
		private LegacyUIBoxGachaInformation _uiBoxGachaInformation;
		private UIPopupWindow _alert;
		private UIPopupWindow _confirm;
		private UIFieldTrade _trade;
		private LegacyUIMoneyWindow _uiMoneyWindow;
		/// <summary>
		/// Key into masterBoxGachaData that selects the group of steps Load builds.
		/// </summary>
		private int _groupBoxGachaId;
		/// <summary>
		/// One entry per step of the group; the entry at index i has boxGachaStep i + 1.
		/// </summary>
		private UIBoxGachaData[] _uiBoxGachaDatas;
		/// <summary>
		/// Index of the step shown in the UI. Init sets it, and only NextStepupBoxGacha advances
		/// it, after ExistsNextStepupBoxGacha has confirmed a later step exists.
		/// </summary>
		private int _currentBoxGachaDataIndex;
		/// <summary>
		/// Set chosen by the last exchange button press; its stack is sent as the order count once
		/// the trade is confirmed.
		/// </summary>
		private UIBoxGachaSetData _selectedBoxGachaSetData;
		private UIBoxGachaRewardItemDataList _boxGachaRewardItemDataList = new UIBoxGachaRewardItemDataList();
		/// <summary>
		/// Successful item-get packet. It is held until the inventory update arrives, and the
		/// result trade windows read its bag, storage and complete lists afterwards.
		/// </summary>
		private BoxGachaItemGetEvent _boxGachaItemGetResult;
		/// <summary>
		/// Box gacha id of the item-list request still waiting for a reply, or 0 when none is
		/// pending; StateLoad only sends the next request once this is back to 0.
		/// </summary>
		private int _recvBoxGachaItemList;
		/// <summary>
		/// Must come before any Update call. SetState(Load) runs Load right away, so the first
		/// item-list request goes out inside this call.
		/// </summary>
		public void Start(bool bootSystemMenu, int groupBoxGachaId, FieldContext fieldContext, MasterDatas masterDatas, SaveData saveData, UserData userData, LegacyUICreator uiCreator)
		{
			this._bootSystemMenu = bootSystemMenu;
			this._groupBoxGachaId = groupBoxGachaId;
			this._fieldContext = fieldContext;
			this._message = fieldContext.messageResource;
			this._masterDatas = masterDatas;
			this._saveData = saveData;
			this._userData = userData;
			this._uiCreator = uiCreator;
			this.SetState(BoxGachaMenuMain.StateId.Load);
		}
		/// <summary>
		/// Tears down the UI at once, without waiting for close animations as StateRelease does.
		/// </summary>
		public void Destroy()
		{
			this.Release();
		}
		/// <summary>
		/// Calls at most one state handler per frame. Null matches no case, so a finished menu does
		/// nothing.
		/// </summary>
		public void Update()
		{
			switch (this._state)
			{
			case BoxGachaMenuMain.StateId.Load:
				this.StateLoad();
				break;
			case BoxGachaMenuMain.StateId.Init:
				this.StateInit();
				break;
			case BoxGachaMenuMain.StateId.Update:
				this.StateUpdate();
				break;
			case BoxGachaMenuMain.StateId.ExchangeConfirm:
				this.StateExchangeConfirm();
				break;
			case BoxGachaMenuMain.StateId.WaitBoxGachaGet:
				this.StateWaitBoxGachaGet();
				break;
			case BoxGachaMenuMain.StateId.ExchangeSuccessTradeConfirmForBag:
				this.StateExchangeSuccessTradeConfirmForBag();
				break;
			case BoxGachaMenuMain.StateId.ExchangeSuccessTradeConfirmForWarehouse:
				this.StateExchangeSuccessTradeConfirmForWarehouse();
				break;
			case BoxGachaMenuMain.StateId.ExchangeSuccessTradeConfirmForComplete:
				this.StateExchangeSuccessTradeConfirmForComplete();
				break;
			case BoxGachaMenuMain.StateId.ExchangeAlertToUpdate:
				this.StateExchangeAlertToUpdate();
				break;
			case BoxGachaMenuMain.StateId.ResetConfirm:
				this.StateResetConfirm();
				break;
			case BoxGachaMenuMain.StateId.WaitBoxGachaReset:
				this.StateWaitBoxGachaReset();
				break;
			case BoxGachaMenuMain.StateId.ResetAlertToUpdate:
				this.StateResetAlertToUpdate();
				break;
			case BoxGachaMenuMain.StateId.Release:
				this.StateRelease();
				break;
			}
		}
		public bool IsFinished()
		{
			return this._state == BoxGachaMenuMain.StateId.Null;
		}
		public bool IsBootSystemMenu()
		{
			return this._bootSystemMenu;
		}
		/// <summary>
		/// Requires Init to have created both panels, because both are called without a null check.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			this._fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(enable);
			this._uiBoxGachaRewardItemList.TotalizedEnableStatedChanged(enable);
			this._uiBoxGachaInformation.TotalizedEnableStatedChanged(enable);
		}
		/// <summary>
		/// Skips layout in Load and Init, where the panels do not exist yet (Init places them
		/// itself), and in Release, where they are being torn down.
		/// </summary>
		public void CalledChangedScreenSize()
		{
			BoxGachaMenuMain.StateId state = this._state;
			if (state != BoxGachaMenuMain.StateId.Load && state != BoxGachaMenuMain.StateId.Init && state != BoxGachaMenuMain.StateId.Release)
			{
				this.LocateObjects();
			}
		}
		/// <summary>
		/// Registered with GameMain in Init and removed in Release. It advances the reward list and
		/// money window animations.
		/// </summary>
		public void PostUpdate()
		{
			this._uiBoxGachaRewardItemList.UpdateAnimation();
			this._uiMoneyWindow.UpdateAnimation();
		}
		public void OnPointerUpMenuButton(ImproveUISidePanel panel, int tag)
		{
		}
		/// <summary>
		/// The close flag is ignored; every back press leaves the menu.
		/// </summary>
		public void OnPointerUpMenuBackButton(bool close)
		{
			this.BackRootMenu();
		}
		/// <summary>
		/// A failure is handled at once. A success is only stored; it is processed when
		/// OnRecvInventoryUpdateEventForBoxGacha arrives, and at that point RecvBoxGachaItemGet
		/// reads _userData.inventory to refresh the money window.
		/// </summary>
		public void OnRecvBoxGachaItemGetEvent(BoxGachaItemGetEvent packet)
		{
			BoxGachaItemGetResult result = packet.Result;
			if (result != BoxGachaItemGetResult.Success)
			{
				this.RecvBoxGachaItemGet(packet);
			}
			else
			{
				this._boxGachaItemGetResult = packet;
			}
		}
		/// <summary>
		/// Both outcomes re-enable input and land in ResetAlertToUpdate, which refreshes the panels
		/// once the alert is dismissed. Only a success clears the current step's data through
		/// ResetBoxGacha.
		/// </summary>
		public void OnRecvBoxGachaResetEvent(BoxGachaResetEvent packet)
		{
			this._fieldContext.connectingIcon.Hide();
			this._uiObserver.setEnableControl(true);
			BoxGachaResetResult result = packet.Result;
			if (result != BoxGachaResetResult.Success)
			{
				this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(117), this._message.boxGachaMenuMessage.GetMessage(118));
				this.SetState(BoxGachaMenuMain.StateId.ResetAlertToUpdate);
			}
			else
			{
				UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
				currentBoxGachaData.ResetBoxGacha();
				this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(115), this._message.boxGachaMenuMessage.GetMessage(116));
				this.SetState(BoxGachaMenuMain.StateId.ResetAlertToUpdate);
			}
		}
		/// <summary>
		/// Attaches the list to the step whose id matches the pending request. Clearing the pending
		/// id lets StateLoad send the next request on the following frame.
		/// </summary>
		public void OnRecvBoxGachaItemListEvent(BoxGachaItemListEvent packet)
		{
			this._fieldContext.connectingIcon.Hide();
			UIBoxGachaData boxGachaData = this.GetBoxGachaData(this._recvBoxGachaItemList);
			boxGachaData.boxGachaItemList = packet;
			this._recvBoxGachaItemList = 0;
		}
		/// <summary>
		/// Completes the success path deferred in OnRecvBoxGachaItemGetEvent by processing the
		/// packet stored there.
		/// </summary>
		public void OnRecvInventoryUpdateEventForBoxGacha(InventoryUpdateEvent packet)
		{
			this.RecvBoxGachaItemGet(this._boxGachaItemGetResult);
		}
		/// <summary>
		/// Only Load has an entry action. For every other state, the caller prepares popups and
		/// panels before calling this.
		/// </summary>
		private void SetState(BoxGachaMenuMain.StateId state)
		{
			this._state = state;
			BoxGachaMenuMain.StateId state2 = this._state;
			if (state2 == BoxGachaMenuMain.StateId.Load)
			{
				this.Load();
			}
		}
		/// <summary>
		/// Builds every step from the group's master rows, each with its lineup and the same two
		/// exchange sets. It then requests the first step's item list and disables the side panel
		/// until Init enables it again.
		/// </summary>
		private void Load()
		{
			BoxGachaGroupData byId = this._masterDatas.masterBoxGachaData.GetById(this._groupBoxGachaId);
			this._uiBoxGachaDatas = new UIBoxGachaData[byId.datas.Length];
			for (int i = 0; i < this._uiBoxGachaDatas.Length; i++)
			{
				UIBoxGachaData uIBoxGachaData = new UIBoxGachaData();
				uIBoxGachaData.boxGachaData = byId.datas[i];
				uIBoxGachaData.boxGachaLineup = this._masterDatas.masterBoxGachaItemData.GetById(uIBoxGachaData.boxGachaData.boxGachaId);
				uIBoxGachaData.boxGachaStep = i + 1;
				uIBoxGachaData.boxGachaSets = new UIBoxGachaSetData[]
				{
					new UIBoxGachaSetData(1, 1),
					new UIBoxGachaSetData(2, 10)
				};
				this._uiBoxGachaDatas[i] = uIBoxGachaData;
			}
			// Only the first request is sent here; StateLoad sends the rest, one per reply.
			this.SendBoxGachaItemList(this._uiBoxGachaDatas[0].boxGachaData.boxGachaId);
			this._fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(false);
		}
		/// <summary>
		/// Creates the observer, money window and both panels, then pushes the side panel entry.
		/// The starting step is the first step whose reset buy limit has some remaining, or the
		/// last step if none do. For example, with remaining counts [0, 2, 5] the index is 1, and
		/// with [0, 0, 0] it is 2.
		/// </summary>
		private void Init()
		{
			GameMain.Instance.AddPostUpdatable(this);
			this._uiCanvas = UICanvasManager.getInstance().getCanvas(14);
			this._uiObserver = new UIControllableObserver(this._uiCanvas, this);
			UIGlobal.uiManager.instantiateAndAdd(this._uiObserver);
			this._uiMoneyWindow = new LegacyUIMoneyWindow(UICanvasManager.getInstance().getCanvas(16), MoneyWindowType.Status, this._uiCreator, this._userData.inventory);
			this._uiMoneyWindow.StartOpenAnimation();
			this._uiBoxGachaInformation = new LegacyUIBoxGachaInformation(this._uiCanvas, this._uiCreator);
			this._uiBoxGachaRewardItemList = new LegacyUIBoxGachaRewardItemList(this._uiCanvas, this._message, this._uiCreator);
			this._uiBoxGachaRewardItemList.pointerUpResetCallBack = new LegacyUIBoxGachaRewardItemList.OnPointerUpResetCallBack(this.OnPointerUpBoxGachaRewardItem);
			this.CreateRootMenu();
			this._fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(true);
			this.LocateObjects();
			// Default for when no step has a remaining reset buy limit.
			this._currentBoxGachaDataIndex = this._uiBoxGachaDatas.Length - 1;
			for (int i = 0; i < this._uiBoxGachaDatas.Length; i++)
			{
				if (this._uiBoxGachaDatas[i].GetResetBuyLimitRemain() > 0)
				{
					this._currentBoxGachaDataIndex = i;
					break;
				}
			}
			// UpdateInformation must run before UpdateLineup, because it sets purchaseAvailable,
			// which the reset button state reads. UpdateItemDataList must also come before
			// UpdateLineup, because it fills the list that UpdateLineup shows.
			this.UpdateInformation();
			this.UpdateItemDataList();
			this.UpdateLineup();
			this._uiBoxGachaRewardItemList.StartOpenAnimation();
			this._uiBoxGachaInformation.StartOpenAnimation();
			this.SetState(BoxGachaMenuMain.StateId.Update);
		}
		/// <summary>
		/// Each UI member is null-checked and then nulled, so a second call, such as Destroy after
		/// StateRelease, skips what is already gone.
		/// </summary>
		private void Release()
		{
			GameMain.Instance.RemovePostUpdatable(this);
			if (this._uiObserver != null)
			{
				this._uiObserver.setDestroyImmediately();
				this._uiObserver = null;
			}
			if (this._uiBoxGachaInformation != null)
			{
				this._uiBoxGachaInformation.Destroy();
				this._uiBoxGachaInformation = null;
			}
			if (this._uiBoxGachaRewardItemList != null)
			{
				this._uiBoxGachaRewardItemList.Destroy();
				this._uiBoxGachaRewardItemList = null;
			}
			if (this._trade != null)
			{
				this._trade.setDestroyImmediately();
				this._trade = null;
			}
			if (this._alert != null)
			{
				this._alert.setDestroyImmediately();
				this._alert = null;
			}
			if (this._confirm != null)
			{
				this._confirm.setDestroyImmediately();
				this._confirm = null;
			}
			if (this._uiMoneyWindow != null)
			{
				this._uiMoneyWindow.Destroy();
				this._uiMoneyWindow = null;
			}
		}
		/// <summary>
		/// Does nothing while a request is pending. Once the reply lands, it sends a request for
		/// the first step still lacking a list and returns. For example, with 3 steps it sends
		/// three requests over successive replies, and only when all three lists are present does
		/// it move to Init.
		/// </summary>
		private void StateLoad()
		{
			if (this._recvBoxGachaItemList == 0)
			{
				for (int i = 0; i < this._uiBoxGachaDatas.Length; i++)
				{
					UIBoxGachaData uIBoxGachaData = this._uiBoxGachaDatas[i];
					if (uIBoxGachaData.boxGachaItemList == null)
					{
						this.SendBoxGachaItemList(uIBoxGachaData.boxGachaData.boxGachaId);
						return;
					}
				}
				this.SetState(BoxGachaMenuMain.StateId.Init);
			}
		}
		private void StateInit()
		{
			this.Init();
		}
		/// <summary>
		/// A pressed exchange button is handled first. On that frame the panels are not updated,
		/// because the state has just switched to ExchangeConfirm.
		/// </summary>
		private void StateUpdate()
		{
			int num;
			if (this._uiBoxGachaInformation.GetExchangePushedFlag(out num))
			{
				this.OnPointerUpBoxGachaSetItem(num);
				return;
			}
			this._uiBoxGachaRewardItemList.Update();
			this._uiBoxGachaInformation.Update();
		}
		/// <summary>
		/// NONE means the player has not chosen yet. The popup is suspended rather than destroyed
		/// so that ShowTradeWindow can resume it later.
		/// </summary>
		private void StateExchangeConfirm()
		{
			UIFieldTrade.BUTTON_RESULT result = this._trade.getResult();
			if (result != UIFieldTrade.BUTTON_RESULT.NONE)
			{
				this._trade.setSuspendImmediately();
				if (result == UIFieldTrade.BUTTON_RESULT.YES)
				{
					UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
					// Input stays disabled until RecvBoxGachaItemGet re-enables it when the reply
					// is handled.
					this.SendBoxGachaItemGet(currentBoxGachaData.boxGachaData.boxGachaId, this._selectedBoxGachaSetData.stack);
					this._uiObserver.setEnableControl(false);
					this.SetState(BoxGachaMenuMain.StateId.WaitBoxGachaGet);
				}
				else if (result == UIFieldTrade.BUTTON_RESULT.NO)
				{
					this.UpdateInformation();
					this.SetState(BoxGachaMenuMain.StateId.Update);
				}
			}
		}
		/// <summary>
		/// Left only by the receive handlers, which set the next state.
		/// </summary>
		private void StateWaitBoxGachaGet()
		{
		}
		/// <summary>
		/// After the bag rewards are acknowledged, the chain continues to the warehouse rewards if
		/// any, then the completion rewards, then the next step if the current one is used up.
		/// Otherwise the panels refresh and the menu returns to Update.
		/// </summary>
		private void StateExchangeSuccessTradeConfirmForBag()
		{
			UIFieldTrade.BUTTON_RESULT result = this._trade.getResult();
			if (result != UIFieldTrade.BUTTON_RESULT.NONE)
			{
				this._trade.setSuspendImmediately();
				if (this._boxGachaItemGetResult.GetStorageItem.Length > 0)
				{
					this.TransitionExchangeSuccessTradeConfirmForWarehouse();
				}
				else if (this.IsExchangeComplete(this._boxGachaItemGetResult))
				{
					this.TransitionExchangeSuccessTradeConfirmForComplete();
				}
				else
				{
					UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
					if (this.ExistsNextStepupBoxGacha(currentBoxGachaData))
					{
						this.NextStepupBoxGacha();
						this.TransitionExchangeNextStepAlert();
					}
					else
					{
						this.UpdateInformation();
						this.UpdateItemDataList();
						this.UpdateLineup();
						this.SetState(BoxGachaMenuMain.StateId.Update);
					}
				}
			}
		}
		/// <summary>
		/// Same chain as the bag confirmation, but the warehouse step is already done.
		/// </summary>
		private void StateExchangeSuccessTradeConfirmForWarehouse()
		{
			UIFieldTrade.BUTTON_RESULT result = this._trade.getResult();
			if (result != UIFieldTrade.BUTTON_RESULT.NONE)
			{
				this._trade.setSuspendImmediately();
				if (this.IsExchangeComplete(this._boxGachaItemGetResult))
				{
					this.TransitionExchangeSuccessTradeConfirmForComplete();
				}
				else
				{
					UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
					if (this.ExistsNextStepupBoxGacha(currentBoxGachaData))
					{
						this.NextStepupBoxGacha();
						this.TransitionExchangeNextStepAlert();
					}
					else
					{
						this.UpdateInformation();
						this.UpdateItemDataList();
						this.UpdateLineup();
						this.SetState(BoxGachaMenuMain.StateId.Update);
					}
				}
			}
		}
		/// <summary>
		/// After the completion rewards, the menu advances to the next step if one is available;
		/// otherwise it shows the completion alert.
		/// </summary>
		private void StateExchangeSuccessTradeConfirmForComplete()
		{
			UIFieldTrade.BUTTON_RESULT result = this._trade.getResult();
			if (result != UIFieldTrade.BUTTON_RESULT.NONE)
			{
				this._trade.setSuspendImmediately();
				UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
				if (this.ExistsNextStepupBoxGacha(currentBoxGachaData))
				{
					this.NextStepupBoxGacha();
					this.TransitionExchangeNextStepAlert();
				}
				else
				{
					this.TransitionExchangeCompleteAlert();
				}
			}
		}
		/// <summary>
		/// -1 means the alert has not been dismissed yet. Any other result refreshes all panels,
		/// since the step or the item list may have changed.
		/// </summary>
		private void StateExchangeAlertToUpdate()
		{
			int result = this._alert.getResult();
			if (result != -1)
			{
				this._alert.setSuspendImmediately();
				this.UpdateInformation();
				this.UpdateItemDataList();
				this.UpdateLineup();
				this.SetState(BoxGachaMenuMain.StateId.Update);
			}
		}
		/// <summary>
		/// Result 1 sends the reset for the current step and 0 returns to Update; -1 means no
		/// choice yet.
		/// </summary>
		private void StateResetConfirm()
		{
			int result = this._confirm.getResult();
			if (result != -1)
			{
				this._confirm.setSuspendImmediately();
				if (result == 1)
				{
					UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
					this.SendBoxGachaReset(currentBoxGachaData.boxGachaData.boxGachaId);
					this._uiObserver.setEnableControl(false);
					this.SetState(BoxGachaMenuMain.StateId.WaitBoxGachaReset);
				}
				else if (result == 0)
				{
					this.UpdateInformation();
					this.SetState(BoxGachaMenuMain.StateId.Update);
				}
			}
		}
		private void StateWaitBoxGachaReset()
		{
		}
		private void StateResetAlertToUpdate()
		{
			int result = this._alert.getResult();
			if (result != -1)
			{
				this._alert.setSuspendImmediately();
				this.UpdateInformation();
				this.UpdateItemDataList();
				this.UpdateLineup();
				this.SetState(BoxGachaMenuMain.StateId.Update);
			}
		}
		/// <summary>
		/// Waits for the reward list and information panel to finish closing; the money window's
		/// animation is not checked here. It then re-enables the side panel and ends in Null.
		/// </summary>
		private void StateRelease()
		{
			if (this._uiBoxGachaRewardItemList.IsAnimation() || this._uiBoxGachaInformation.IsAnimation())
			{
				return;
			}
			this.Release();
			this._fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(true);
			this.SetState(BoxGachaMenuMain.StateId.Null);
		}
		/// <summary>
		/// The connecting icon shown here is hidden by RecvBoxGachaItemGet.
		/// </summary>
		private void SendBoxGachaItemGet(int boxGachaId, int orderCount)
		{
			this._fieldContext.sendBuffer.SendBoxGachaItemGet(boxGachaId, orderCount);
			this._fieldContext.connectingIcon.Show();
		}
		/// <summary>
		/// The icon is hidden by OnRecvBoxGachaResetEvent.
		/// </summary>
		private void SendBoxGachaReset(int boxGachaId)
		{
			this._fieldContext.sendBuffer.SendBoxGachaReset(boxGachaId);
			this._fieldContext.connectingIcon.Show();
		}
		/// <summary>
		/// Recording the id first marks the request as pending for StateLoad and tells
		/// OnRecvBoxGachaItemListEvent which step the reply belongs to.
		/// </summary>
		private void SendBoxGachaItemList(int boxGachaId)
		{
			this._recvBoxGachaItemList = boxGachaId;
			this._fieldContext.sendBuffer.SendBoxGachaItemList(boxGachaId);
			this._fieldContext.connectingIcon.Show();
		}
		/// <summary>
		/// On failure, the result picks body message 13, 14, 15 or 16 (16 for any other failure)
		/// under title 12, and then waits on the alert. On success, the money window refreshes and
		/// every bag and storage reward is recorded on the current step. Only storage rewards and
		/// complete storage items are written to the system log here. Completion is marked when
		/// either complete trade is non-empty.
		/// </summary>
		private void RecvBoxGachaItemGet(BoxGachaItemGetEvent packet)
		{
			this._fieldContext.connectingIcon.Hide();
			this._uiObserver.setEnableControl(true);
			BoxGachaItemGetResult result = packet.Result;
			if (result != BoxGachaItemGetResult.Success)
			{
				if (result != BoxGachaItemGetResult.HaveNotCostItem)
				{
					if (result != BoxGachaItemGetResult.EmptyGachaBox)
					{
						if (result != BoxGachaItemGetResult.ItemBagOrStorageFull)
						{
							this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(12), this._message.boxGachaMenuMessage.GetMessage(16));
						}
						else
						{
							this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(12), this._message.boxGachaMenuMessage.GetMessage(15));
						}
					}
					else
					{
						this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(12), this._message.boxGachaMenuMessage.GetMessage(14));
					}
				}
				else
				{
					this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(12), this._message.boxGachaMenuMessage.GetMessage(13));
				}
				this.SetState(BoxGachaMenuMain.StateId.ExchangeAlertToUpdate);
			}
			else
			{
				UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
				this._uiMoneyWindow.SetStatus(this._userData.inventory);
				for (int i = 0; i < packet.GetBagItem.Length; i++)
				{
					currentBoxGachaData.AddReceivedReward(packet.GetBagItem[i]);
				}
				for (int j = 0; j < packet.GetStorageItem.Length; j++)
				{
					BoxGachaItemMstIdWithStackParameter boxGachaItemMstIdWithStackParameter = packet.GetStorageItem[j];
					currentBoxGachaData.AddReceivedReward(boxGachaItemMstIdWithStackParameter);
					// Rewards with no matching lineup entry are still recorded, but they are not
					// logged.
					BoxGachaItemData byUniqueId = currentBoxGachaData.boxGachaLineup.GetByUniqueId(boxGachaItemMstIdWithStackParameter.gachaItemMstId);
					if (byUniqueId != null)
					{
						this.AddSystemLogMessage(byUniqueId.itemId, byUniqueId.itemNum * boxGachaItemMstIdWithStackParameter.Stack, byUniqueId.itemLevel);
					}
				}
				if (this.IsExchangeComplete(packet))
				{
					currentBoxGachaData.boxGachaItemList.IsGetComp = true;
					for (int k = 0; k < packet.GetStorageCompleteItem.itemDatas.Length; k++)
					{
						ItemDataPacketParameter itemDataPacketParameter = packet.GetStorageCompleteItem.itemDatas[k];
						this.AddSystemLogMessage(itemDataPacketParameter.itemId, itemDataPacketParameter.itemStack, itemDataPacketParameter.buildup);
					}
				}
				// The first result window is chosen in the order bag, warehouse, complete. If all
				// are empty, it falls back to a bag window with no items.
				if (packet.GetBagItem.Length > 0)
				{
					this.TransitionExchangeSuccessTradeConfirmForBag();
				}
				else if (packet.GetStorageItem.Length > 0)
				{
					this.TransitionExchangeSuccessTradeConfirmForWarehouse();
				}
				else if (this.IsExchangeComplete(packet))
				{
					this.TransitionExchangeSuccessTradeConfirmForComplete();
				}
				else
				{
					this.TransitionExchangeSuccessTradeConfirmForBag();
				}
			}
		}
		/// <summary>
		/// Input is disabled at once so nothing can be pressed while the panels close; StateRelease
		/// finishes the teardown.
		/// </summary>
		private void BackRootMenu()
		{
			this._uiObserver.setEnableControl(false);
			this._fieldContext.uiField.uiImproveSidePanel.PopPanel();
			this._uiBoxGachaRewardItemList.StartCloseAnimation();
			this._uiBoxGachaInformation.StartCloseAnimation();
			this._uiMoneyWindow.StartCloseAnimation();
			this.SetState(BoxGachaMenuMain.StateId.Release);
		}
		/// <summary>
		/// The right and top coordinates are negated so the offsets below can be added as for the
		/// other edges. The reward list's left edge sits 144 units right of the canvas's left edge,
		/// and its bottom sits 2 units below the canvas bottom. For example, with leftX -480,
		/// bottomY -270 and a 600x300 list, its center is (-36, -122).
		/// </summary>
		private void LocateObjects()
		{
			float leftX = this._uiCanvas.getCoords().getLeftX();
			float rightX = -this._uiCanvas.getCoords().getRightX();
			float topY = -this._uiCanvas.getCoords().getTopY();
			float bottomY = this._uiCanvas.getCoords().getBottomY();
			float rewardListLeftX = leftX + 160f - 16f;
			this._uiBoxGachaRewardItemList.SetPosition(rewardListLeftX + this._uiBoxGachaRewardItemList.GetSize().x * 0.5f, bottomY + this._uiBoxGachaRewardItemList.GetSize().y * 0.5f - 2f);
			// Both branches right-align the information panel. In landscape its position is
			// derived from the top minus the canvas height; in portrait it hangs 80 units below
			// the top.
			if (Hardware.IsLandscape())
			{
				float canvasHeight = this._uiCanvas.getCoords().getHeight();
				this._uiBoxGachaInformation.SetPosition(rightX - this._uiBoxGachaInformation.GetSize().x * 0.5f, topY + this._uiBoxGachaInformation.GetSize().y * 0.5f + 80f - canvasHeight);
			}
			else
			{
				this._uiBoxGachaInformation.SetPosition(rightX - this._uiBoxGachaInformation.GetSize().x * 0.5f, topY - this._uiBoxGachaInformation.GetSize().y * 0.5f - 80f);
			}
			this._uiMoneyWindow.LocateObject();
		}
		private void CreateRootMenu()
		{
			SidePanelData data = new SidePanelData(this);
			this._fieldContext.uiField.uiImproveSidePanel.PushPanel(data);
		}
		/// <summary>
		/// Rebuilds the shared reward data list from the current step; UpdateLineup displays it, so
		/// this must run first.
		/// </summary>
		private void UpdateItemDataList()
		{
			UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
			this._boxGachaRewardItemDataList.Load(currentBoxGachaData, this._masterDatas);
		}
		/// <summary>
		/// Title and explanation include the step number only when the group has more than one
		/// step. The reset button is shown only on the last step (or the single step), when the
		/// item list is non-empty and the master row allows a reset. It is enabled only when
		/// purchaseAvailable is also set. For example, with 3 steps the button is hidden on steps 1
		/// and 2.
		/// </summary>
		private void UpdateLineup()
		{
			this._uiBoxGachaRewardItemList.UpdateItemList(this._boxGachaRewardItemDataList);
			UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
			int boxGachaStepMax = this.GetBoxGachaStepMax();
			string title;
			string explanation;
			if (boxGachaStepMax > 1)
			{
				title = TextUtil.Replace(this._message.boxGachaMenuMessage.GetMessage(103), currentBoxGachaData.boxGachaStep.ToString());
				explanation = TextUtil.Replace(this._message.boxGachaMenuMessage.GetMessage(104), currentBoxGachaData.boxGachaData.name, currentBoxGachaData.boxGachaStep.ToString());
			}
			else
			{
				title = this._message.boxGachaMenuMessage.GetMessage(101);
				explanation = TextUtil.Replace(this._message.boxGachaMenuMessage.GetMessage(102), currentBoxGachaData.boxGachaData.name);
			}
			this._uiBoxGachaRewardItemList.SetTitle(title);
			this._uiBoxGachaRewardItemList.SetExplanation(explanation);
			bool activeReset;
			if (boxGachaStepMax > 1 && currentBoxGachaData.boxGachaStep < boxGachaStepMax)
			{
				activeReset = false;
			}
			else if (currentBoxGachaData.boxGachaItemList.ItemStateList.Length > 0)
			{
				activeReset = currentBoxGachaData.boxGachaData.IsResetGachaBox();
			}
			else
			{
				activeReset = false;
			}
			bool resetButtonEnabled;
			if (activeReset)
			{
				resetButtonEnabled = currentBoxGachaData.purchaseAvailable;
			}
			else
			{
				resetButtonEnabled = false;
			}
			this._uiBoxGachaRewardItemList.SetActiveResetButton(activeReset);
			this._uiBoxGachaRewardItemList.SetResetButtonEnabled(resetButtonEnabled);
		}
		/// <summary>
		/// purchaseAvailable comes from whether server time falls inside the step's interval. Each
		/// set's button is enabled only if that holds and the buy limit and owned resources cover
		/// the set's stack.
		/// </summary>
		private void UpdateInformation()
		{
			UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
			bool flag = currentBoxGachaData.boxGachaData.IsInnerInterval(this._fieldContext.serverDateTime.Ticks);
			currentBoxGachaData.purchaseAvailable = flag;
			this._uiBoxGachaInformation.SetBoxGachaData(currentBoxGachaData, this._masterDatas, this._saveData, this._userData.inventory, this._message);
			for (int i = 0; i < currentBoxGachaData.boxGachaSets.Length; i++)
			{
				UIBoxGachaSetData boxGachaSetData = currentBoxGachaData.boxGachaSets[i];
				this._uiBoxGachaInformation.SetExchangeButtonEnabled(i, flag && this.IsExchangeAvailable(currentBoxGachaData, boxGachaSetData.stack));
			}
		}
		/// <summary>
		/// Created once and resumed on later calls; the title and text are set again each time
		/// because the popup is reused for different messages.
		/// </summary>
		private void ShowAlert(string title, string msg)
		{
			if (this._alert == null)
			{
				this._alert = UIPopupWindow.createNewPopupWindowWithOK(title, msg, this._message.commonMessage.GetMessage(101));
				this._alert.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(this._alert);
			}
			else
			{
				this._alert.resume();
			}
			this._alert.setTitle(title);
			this._alert.setText(msg);
			this._alert.setDefaultPosition();
		}
		/// <summary>
		/// Same reuse pattern as ShowAlert, with No and Yes buttons.
		/// </summary>
		private void ShowConfirm(string title, string msg)
		{
			if (this._confirm == null)
			{
				this._confirm = UIPopupWindow.createNewPopupWindowWithNoYes(title, msg, this._message.commonMessage.GetMessage(103), this._message.commonMessage.GetMessage(102));
				this._confirm.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(this._confirm);
			}
			else
			{
				this._confirm.resume();
			}
			this._confirm.setTitle(title);
			this._confirm.setText(msg);
			this._confirm.setDefaultPosition();
		}
		/// <summary>
		/// Button 1 is the "no" side and button 0 the "yes" side.
		/// </summary>
		private void ShowTradeWindow(string noTitle, string yesTitle)
		{
			if (this._trade == null)
			{
				this._trade = new UIFieldTrade(UICanvasManager.getInstance().getCanvas(26), this._message, this._masterDatas);
				this._trade.setEnableAlertBack(true);
				UIGlobal.uiManager.instantiateAndAdd(this._trade);
			}
			else
			{
				this._trade.resume();
			}
			this._trade.getButton(1).setText(noTitle);
			this._trade.getButton(0).setText(yesTitle);
		}
		private void ShowTradeWindow()
		{
			this.ShowTradeWindow(this._message.commonMessage.GetMessage(105), this._message.commonMessage.GetMessage(104));
		}
		/// <summary>
		/// Builds the cost of an exchange as the per-draw cost times the quantity. For example,
		/// costItemNum 3, costZell 500 and quantity 10 give 30 items and 5000 gold. The item entry
		/// is added only when a cost item is set.
		/// </summary>
		private TradeData CreateTradeData(BoxGachaData boxGachaData, int quantity)
		{
			TradeData tradeData = new TradeData();
			if (boxGachaData.costItemId != 0)
			{
				UniqueItemData uniqueItemData = new UniqueItemData();
				uniqueItemData.itemId = boxGachaData.costItemId;
				uniqueItemData.stack = boxGachaData.costItemNum * quantity;
				tradeData.items = new UniqueItemData[]
				{
					uniqueItemData
				};
			}
			tradeData.gold = boxGachaData.costZell * quantity;
			tradeData.kariGold = boxGachaData.costKariGold * quantity;
			return tradeData;
		}
		/// <summary>
		/// For each status entry, the first lineup item with the same uniqueId is used and entries
		/// with no match are skipped. Item stacks are itemNum times Stack, for example 2 × 3 = 6,
		/// but zell is added once per match and not multiplied by Stack.
		/// </summary>
		private TradeData CreateTradeData(BoxGachaLineupData lineup, BoxGachaItemMstIdWithStackParameter[] statusList)
		{
			TradeData result = new TradeData();
			List<UniqueItemData> list = new List<UniqueItemData>();
			int num = 0;
			for (int i = 0; i < statusList.Length; i++)
			{
				BoxGachaItemMstIdWithStackParameter boxGachaItemMstIdWithStackParameter = statusList[i];
				for (int j = 0; j < lineup.items.Length; j++)
				{
					BoxGachaItemData boxGachaItemData = lineup.items[j];
					if (boxGachaItemData.uniqueId == boxGachaItemMstIdWithStackParameter.gachaItemMstId)
					{
						if (boxGachaItemData.itemId != 0)
						{
							UniqueItemData uniqueItemData = new UniqueItemData();
							uniqueItemData.itemId = boxGachaItemData.itemId;
							uniqueItemData.stack = boxGachaItemData.itemNum * boxGachaItemMstIdWithStackParameter.Stack;
							uniqueItemData.overLimit = 0;
							uniqueItemData.buildup = boxGachaItemData.itemLevel;
							list.Add(uniqueItemData);
						}
						if (boxGachaItemData.zell > 0)
						{
							num += boxGachaItemData.zell;
						}
						break;
					}
				}
			}
			result.items = list.ToArray();
			result.gold = num;
			return result;
		}
		private void OnPointerUpMenu(int tag)
		{
		}
		/// <summary>
		/// The pressed set's cost goes on the right side of the trade window with nothing on the
		/// left, and the cancel button is enabled so the player can decline.
		/// </summary>
		private void OnPointerUpBoxGachaSetItem(int gachaSetIndex)
		{
			SoundManager.PlaySE(1004);
			UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
			this._selectedBoxGachaSetData = currentBoxGachaData.boxGachaSets[gachaSetIndex];
			this.ShowTradeWindow();
			this._trade.setTradeData(TradeType.BoxGacha, new TradeData(), this.CreateTradeData(currentBoxGachaData.boxGachaData, this._selectedBoxGachaSetData.stack));
			this._trade.setTitle(this._message.boxGachaMenuMessage.GetMessage(4));
			this._trade.SetEnableCancelButton(true);
			this.SetState(BoxGachaMenuMain.StateId.ExchangeConfirm);
		}
		/// <summary>
		/// Reward list reset button callback, wired in Init.
		/// </summary>
		private void OnPointerUpBoxGachaRewardItem()
		{
			SoundManager.PlaySE(1004);
			this.ShowConfirm(this._message.boxGachaMenuMessage.GetMessage(113), this._message.boxGachaMenuMessage.GetMessage(114));
			this.SetState(BoxGachaMenuMain.StateId.ResetConfirm);
		}
		/// <summary>
		/// Shows the bag rewards with cancel disabled, so the player can only acknowledge them.
		/// </summary>
		private void TransitionExchangeSuccessTradeConfirmForBag()
		{
			UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
			this.ShowTradeWindow();
			this._trade.setTradeData(TradeType.None, this.CreateTradeData(currentBoxGachaData.boxGachaLineup, this._boxGachaItemGetResult.GetBagItem), new TradeData());
			this._trade.setTitle(this._message.boxGachaMenuMessage.GetMessage(5));
			this._trade.SetEnableCancelButton(false);
			this.SetState(BoxGachaMenuMain.StateId.ExchangeSuccessTradeConfirmForBag);
		}
		private void TransitionExchangeSuccessTradeConfirmForWarehouse()
		{
			UIBoxGachaData currentBoxGachaData = this.GetCurrentBoxGachaData();
			this.ShowTradeWindow();
			this._trade.setTradeData(TradeType.None, this.CreateTradeData(currentBoxGachaData.boxGachaLineup, this._boxGachaItemGetResult.GetStorageItem), new TradeData());
			this._trade.setTitle(this._message.boxGachaMenuMessage.GetMessage(6));
			this._trade.SetEnableCancelButton(false);
			this.SetState(BoxGachaMenuMain.StateId.ExchangeSuccessTradeConfirmForWarehouse);
		}
		/// <summary>
		/// The bag completion rewards take priority, then the storage ones. If both are empty, the
		/// title for the bag completion rewards (message 7) is shown with an empty trade.
		/// </summary>
		private void TransitionExchangeSuccessTradeConfirmForComplete()
		{
			this.ShowTradeWindow();
			TradeData tradeData = new TradeData();
			string title;
			if (this.IsExchangeCompleteByTrade(this._boxGachaItemGetResult.GetBagCompleteItem))
			{
				tradeData.FromPacket(this._boxGachaItemGetResult.GetBagCompleteItem);
				title = this._message.boxGachaMenuMessage.GetMessage(7);
			}
			else if (this.IsExchangeCompleteByTrade(this._boxGachaItemGetResult.GetStorageCompleteItem))
			{
				tradeData.FromPacket(this._boxGachaItemGetResult.GetStorageCompleteItem);
				title = this._message.boxGachaMenuMessage.GetMessage(18);
			}
			else
			{
				tradeData.FromPacket(this._boxGachaItemGetResult.GetBagCompleteItem);
				title = this._message.boxGachaMenuMessage.GetMessage(7);
			}
			this._trade.setTradeData(TradeType.None, tradeData, new TradeData());
			this._trade.setTitle(title);
			this._trade.SetEnableCancelButton(false);
			this.SetState(BoxGachaMenuMain.StateId.ExchangeSuccessTradeConfirmForComplete);
		}
		/// <summary>
		/// Called after NextStepupBoxGacha has already advanced the index, so the refresh after
		/// this alert shows the new step.
		/// </summary>
		private void TransitionExchangeNextStepAlert()
		{
			this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(8), this._message.boxGachaMenuMessage.GetMessage(9));
			this.SetState(BoxGachaMenuMain.StateId.ExchangeAlertToUpdate);
		}
		private void TransitionExchangeCompleteAlert()
		{
			this.ShowAlert(this._message.boxGachaMenuMessage.GetMessage(10), this._message.boxGachaMenuMessage.GetMessage(11));
			this.SetState(BoxGachaMenuMain.StateId.ExchangeAlertToUpdate);
		}
		/// <summary>
		/// Returns how many draws the owned resources cover, capped at 100. For example, owning 25
		/// cost items at 3 each allows 8, and 10000 gold at 500 each allows 20, so the result is 8.
		/// A cost that is 0 does not limit the count.
		/// </summary>
		private int GetExchangeCostCount(BoxGachaData boxGachaData)
		{
			int exchangeCount = 100;
			if (boxGachaData.costItemId != 0)
			{
				int ownedCostItemCount = this._userData.inventory.bag.CheckExistCountByMstId(boxGachaData.costItemId);
				int costItemNum = boxGachaData.costItemNum;
				exchangeCount = Mathf.Min(exchangeCount, ownedCostItemCount / costItemNum);
			}
			if (boxGachaData.costZell > 0)
			{
				int money = this._userData.inventory.gold.money;
				int costZell = boxGachaData.costZell;
				exchangeCount = Mathf.Min(exchangeCount, money / costZell);
			}
			if (boxGachaData.costKariGold > 0)
			{
				int money2 = this._userData.inventory.kariGold.money;
				int costKariGold = boxGachaData.costKariGold;
				exchangeCount = Mathf.Min(exchangeCount, money2 / costKariGold);
			}
			return exchangeCount;
		}
		/// <summary>
		/// Linear search by id; returns null when no step matches.
		/// </summary>
		private UIBoxGachaData GetBoxGachaData(int boxGachaId)
		{
			for (int i = 0; i < this._uiBoxGachaDatas.Length; i++)
			{
				UIBoxGachaData uIBoxGachaData = this._uiBoxGachaDatas[i];
				if (uIBoxGachaData.boxGachaData.boxGachaId == boxGachaId)
				{
					return uIBoxGachaData;
				}
			}
			return null;
		}
		/// <summary>
		/// The index stays in range because Init sets it within the array and NextStepupBoxGacha
		/// runs only when a later step exists.
		/// </summary>
		private UIBoxGachaData GetCurrentBoxGachaData()
		{
			return this._uiBoxGachaDatas[this._currentBoxGachaDataIndex];
		}
		/// <summary>
		/// Each step has one entry, so the step count is the array length.
		/// </summary>
		private int GetBoxGachaStepMax()
		{
			return this._uiBoxGachaDatas.Length;
		}
		/// <summary>
		/// A draw counts as completing the box when either complete trade carries gold, gem, kari
		/// gold or any item.
		/// </summary>
		private bool IsExchangeComplete(BoxGachaItemGetEvent packet)
		{
			return this.IsExchangeCompleteByTrade(packet.GetBagCompleteItem) || this.IsExchangeCompleteByTrade(packet.GetStorageCompleteItem);
		}
		private bool IsExchangeCompleteByTrade(TradePacketParameter packet)
		{
			return packet.gold > 0 || packet.gem > 0 || packet.kariGold > 0 || packet.itemDatas.Length > 0;
		}
		/// <summary>
		/// For example, with 5 remaining in the total buy limit, the 10-draw set is unavailable
		/// even if the resources cover 10 draws.
		/// </summary>
		private bool IsExchangeAvailable(UIBoxGachaData boxGachaData, int stack)
		{
			int totalBuyLimitRemain = boxGachaData.GetTotalBuyLimitRemain();
			return totalBuyLimitRemain >= stack && this.GetExchangeCostCount(boxGachaData.boxGachaData) >= stack;
		}
		private void NextStepupBoxGacha()
		{
			this._currentBoxGachaDataIndex++;
		}
		/// <summary>
		/// A next step exists only in a multi-step group, when the current step is not the last and
		/// its reset buy limit has none remaining.
		/// </summary>
		private bool ExistsNextStepupBoxGacha(UIBoxGachaData boxGachaData)
		{
			int boxGachaStepMax = this.GetBoxGachaStepMax();
			return boxGachaStepMax > 1 && boxGachaData.boxGachaStep < boxGachaStepMax && boxGachaData.GetResetBuyLimitRemain() <= 0;
		}
		/// <summary>
		/// Unknown item ids are not logged. Equip slot cores have their buildup formatted into the
		/// name with message 1071, and that name and the stack then fill message 3041.
		/// </summary>
		private void AddSystemLogMessage(int itemId, int stack, int buildup)
		{
			ItemData byId = this._masterDatas.masterItemData.GetById(itemId);
			if (byId != null)
			{
				string arg;
				if (byId.IsEquipSlotCore())
				{
					string message = this._message.fieldMessage.GetMessage(1071);
					arg = TextUtil.Replace(message, byId.name, buildup.ToString());
				}
				else
				{
					arg = byId.name;
				}
				string message2 = this._message.fieldMessage.GetMessage(3041);
				this._fieldContext.uiLogWindowController.AddSystemLogMessage(ChatCategory.Item, TextUtil.Replace(message2, arg, stack.ToString()));
			}
		}
		/// <summary>
		/// Null must stay the first member, because the default value and IsFinished depend on it.
		/// </summary>
		private enum StateId
		{
			Null,
			Load,
			Init,
			Update,
			ExchangeConfirm,
			WaitBoxGachaGet,
			ExchangeSuccessTradeConfirmForBag,
			ExchangeSuccessTradeConfirmForWarehouse,
			ExchangeSuccessTradeConfirmForComplete,
			ExchangeAlertToUpdate,
			ResetConfirm,
			WaitBoxGachaReset,
			ResetAlertToUpdate,
			Release
		}
	}
}
