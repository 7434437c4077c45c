/*
 * Drives the item storage screen's server traffic. Req methods send requests through the field
 * context's send buffer, and Res methods apply the matching responses to the ItemWarehouse model.
 * Each response completes a one-shot callback set by SetResItemStorageEvent; the callback is
 * cleared before it is called, so it can register the next one. When a move fails because the bag
 * or storage is full, the callback is held back. A two-button popup is shown and Update polls it
 * every frame; the chosen handler records the choice in nextWebShop and only then reports failure
 * with the stored packet.
 */
namespace Briletro {
	public class WarehouseManager {
		/// <summary>
		/// Selects both the popup layout and its message text; Unknown and ItemStorageExtend share
		/// warehouse message 17.
		/// </summary>
		private enum ErrorMessageType {
			None,
			Unknown,
			ItemStorageExtend,
			BagIsFull,
			StorageIsFull,
		}

		public delegate void ResItemStorageEventDelegate(bool _success, EventPacketBase _packet);
		/// <summary>
		/// Receives the popup's result code every frame. The handlers ignore -1 and keep waiting.
		/// </summary>
		private delegate void UpdateErrorPopupEventDelegate(int _inputCode);

		/// <summary>
		/// Set by the full-bag and full-storage popups: true when the result code was 1.
		/// </summary>
		public bool nextWebShop;

		private FieldContext fieldContext;
		private ItemWarehouse itemWarehouse;
		private Authenticate authenticate;
		private UIManager uiManager;

		private UIPopupWindow errorPopup;
		private UpdateErrorPopupEventDelegate errorPopupUpdate;
		private ResItemStorageEventDelegate resItemStorageEvent;
		/// <summary>
		/// Holds the failed move response while its popup is open, so the deferred callback can
		/// still receive it.
		/// </summary>
		private EventPacketBase errorPacket;

		public WarehouseManager(FieldContext _fieldContext, ItemWarehouse _itemWarehouse, Authenticate _authenticate, UIManager _uiManager) {
			fieldContext = _fieldContext;
			itemWarehouse = _itemWarehouse;
			authenticate = _authenticate;
			uiManager = _uiManager;

			errorPopup = null;
			errorPopupUpdate = null;
		}

		public void Destroy() {
			errorPopupUpdate = null;
			// The popup is destroyed at once so that it does not outlive the manager; the other
			// references are dropped afterwards.
			if (errorPopup != null) {
				errorPopup.setDestroyImmediately();
				errorPopup = null;
			}
			fieldContext = null;
			itemWarehouse = null;
			authenticate = null;
			uiManager = null;
		}

		public void Update() {
			// Polls only while a popup exists, is suspended in neither way and has a handler. Each
			// handler suspends the popup and clears itself, so it acts on a non -1 result only
			// once.
			if (errorPopup != null && !errorPopup.getSuspendFlag() && !errorPopup.getSuspendedFlagWithOutClosing() && errorPopupUpdate != null) {
				errorPopupUpdate(errorPopup.getResult());
			}
		}

		public void VisibleConnectingIcon(bool _enable) {
			if (_enable) {
				fieldContext.connectingIcon.Show();
			}
			else {
				fieldContext.connectingIcon.Hide();
			}
		}

		public void ReqItemStorageExtend() {
			fieldContext.sendBuffer.SendItemStorageExtendReq(authenticate.GetAuthToken());
		}

		public void ReqItemStorageListPage(int _startIndex, int _endIndex, SortItemStorageParameter _sortType, int _filterAlchemyMaterial, int _filterWeapon, int _filterProtectors, int _filterOthers) {
			fieldContext.sendBuffer.SendItemStorageListPageReq(_startIndex, _endIndex, _sortType, _filterAlchemyMaterial, _filterWeapon, _filterProtectors, _filterOthers);
		}

		/// <summary>
		/// Fills in the warehouse's current sort and filter settings, so callers only give the
		/// index range.
		/// </summary>
		public void ReqItemStorageListPage(int _startIndex, int _endIndex) {
			SortItemStorageParameter sortType = itemWarehouse.GetSortType();
			int filterAlchemyMaterial = itemWarehouse.GetFilterAlchemyMaterial();
			int filterWeapon = itemWarehouse.GetFilterWeapon();
			int filterProtectors = itemWarehouse.GetFilterProtectors();
			int filterOthers = itemWarehouse.GetFilterOthers();
			ReqItemStorageListPage(_startIndex, _endIndex, sortType, filterAlchemyMaterial, filterWeapon, filterProtectors, filterOthers);
		}

		public void ReqItemStorageMove(ItemUniqueIdWithStackParameter[] _sendItem, ItemUniqueIdWithStackParameter[] _receiveItem) {
			fieldContext.sendBuffer.SendItemStorageMoveReq(_sendItem, _receiveItem);
		}

		public void ReqItemStorageMoveSend(ItemUniqueIdWithStackParameter[] _sendItem) {
			// An empty array is sent for the direction with no items, so only one direction
			// carries items.
			ItemUniqueIdWithStackParameter[] receiveItem = new ItemUniqueIdWithStackParameter[0];
			fieldContext.sendBuffer.SendItemStorageMoveReq(_sendItem, receiveItem);
		}

		public void ReqItemStorageMoveReceive(ItemUniqueIdWithStackParameter[] _receiveItem) {
			ItemUniqueIdWithStackParameter[] sendItem = new ItemUniqueIdWithStackParameter[0];
			fieldContext.sendBuffer.SendItemStorageMoveReq(sendItem, _receiveItem);
		}

		public void ReqItemStorageNum() {
			fieldContext.sendBuffer.SendItemStorageNumReq();
		}

		public void ResItemStorageListPage(ItemStorageListPageEvent _packet) {
			bool success = false;
			if (_packet != null) {
				ItemDataPacketParameter[] itemData = _packet.ItemData;
				// The model is resized to this page's length, while SetItemCount takes the
				// server's filtered total. For example, a 20-item page out of 135 matches gives
				// size 20 and count 135; a null item list resizes to zero.
				itemWarehouse.Resize(itemData != null ? itemData.Length : 0);
				itemWarehouse.SetItemCount(_packet.FilterdStorageNum);
				for (int i = 0; itemData != null && i < itemData.Length; ++i) {
					ItemDataPacketParameter data = itemData[i];
					itemWarehouse.SetItem(i, data);
				}
				success = true;
			}
			if (resItemStorageEvent != null) {
				// Cleared before the call, so a callback that sets a new listener does not have it
				// wiped out afterwards.
				ResItemStorageEventDelegate listener = resItemStorageEvent;
				resItemStorageEvent = null;
				listener(success, _packet);
			}
		}

		public void ResItemStorageMove(InventoryUpdateEvent _packet) {
			bool success = false;
			if (_packet != null) {
				switch (_packet.responseCode) {
					case InventoryUpdateResponseCode.BagIsFull:
						errorPacket = _packet;
						ShowErrorPopup(ErrorMessageType.BagIsFull);
						SetErrorPopupUpdate(BagIsFullErrorPopupUpdate);
						// Returns without calling the listener; the popup handler completes it
						// once the user answers.
						return;

					case InventoryUpdateResponseCode.StorageIsFull:
						// On network versions later than 23, the popup appears only while paid
						// capacity is below its limit. At the limit the case breaks out, and the
						// listener is told of failure at once.
						if (GlobalData.gameConfigData.IsNetworkVersionLater(23)) {
							if (itemWarehouse.GetPaidCapacity() < itemWarehouse.GetPaidCapacityLimit()) {
								errorPacket = _packet;
								ShowErrorPopup(ErrorMessageType.StorageIsFull);
								SetErrorPopupUpdate(StorageIsFullErrorPopupUpdate);
								return;
							}
						}
						else {
							errorPacket = _packet;
							ShowErrorPopup(ErrorMessageType.StorageIsFull);
							SetErrorPopupUpdate(StorageIsFullErrorPopupUpdate);
							return;
						}
						break;

					default:
						// Any other response code counts as success; a null packet reports
						// failure.
						success = true;
						break;
				}
			}
			if (resItemStorageEvent != null) {
				ResItemStorageEventDelegate listener = resItemStorageEvent;
				resItemStorageEvent = null;
				listener(success, _packet);
			}
		}

		public void ResItemStorageNum(ItemStorageNumEvent _packet) {
			bool success = false;

			if (_packet != null) {
				itemWarehouse.SetAllItemCount(_packet.NowStorageNum);
				itemWarehouse.SetMaxNum(_packet.MaxStorageNum);
				itemWarehouse.SetFreeMaxNum(_packet.MaxFreeStorageNum);
				itemWarehouse.SetPaidMaxNum(_packet.MaxPaidStorageNum);
				itemWarehouse.SetPaidLimitNum(_packet.PaidStorageLimit);
				if (GlobalData.gameConfigData.IsNetworkVersionLater(23)) {
					// On the newer protocol the maximum is recomputed as free plus paid,
					// overriding MaxStorageNum: 100 free and 50 paid give 150.
					itemWarehouse.SetMaxNum(_packet.MaxFreeStorageNum + _packet.MaxPaidStorageNum);
				}
				success = true;
			}

			if (resItemStorageEvent != null) {
				ResItemStorageEventDelegate listener = resItemStorageEvent;
				resItemStorageEvent = null;
				listener(success, _packet);
			}
		}

		public void SetResItemStorageEvent(ResItemStorageEventDelegate _event) {
			resItemStorageEvent = _event;
		}

		private void ShowErrorPopup(ErrorMessageType _type) {
			// Only one popup exists at a time: any previous popup is destroyed first, even for
			// None, which then shows nothing.
			if (errorPopup != null) {
				errorPopup.setDestroyImmediately();
				errorPopup = null;
			}

			string message = GetErrorMessage(_type);

			switch (_type) {
				case ErrorMessageType.None:
					break;

				case ErrorMessageType.Unknown:
				case ErrorMessageType.ItemStorageExtend:
					// The single button's label comes from common message 101.
					errorPopup = UIPopupWindow.createNewPopupWindowWithOK(string.Empty, message, fieldContext.messageResource.commonMessage.GetMessage(101));
					uiManager.instantiateAndAdd(errorPopup);
					errorPopup.setDefaultPosition();
					break;

				case ErrorMessageType.BagIsFull:
				case ErrorMessageType.StorageIsFull:
					errorPopup = UIPopupWindow.createNewPopupWindowWithNoYes(string.Empty, message, fieldContext.messageResource.commonMessage.GetMessage(103), fieldContext.messageResource.commonMessage.GetMessage(101));
					uiManager.instantiateAndAdd(errorPopup);
					errorPopup.setDefaultPosition();
					break;
			}
		}

		private string GetErrorMessage(ErrorMessageType _type) {
			string result = string.Empty;
			switch (_type) {
				case ErrorMessageType.None:
					break;

				case ErrorMessageType.Unknown:
					result = fieldContext.messageResource.warehouseMenuMessage.GetMessage(17);
					break;

				case ErrorMessageType.ItemStorageExtend:
					result = fieldContext.messageResource.warehouseMenuMessage.GetMessage(17);
					break;

				case ErrorMessageType.BagIsFull:
					result = fieldContext.messageResource.warehouseMenuMessage.GetMessage(18);
					break;

				case ErrorMessageType.StorageIsFull:
					result = fieldContext.messageResource.warehouseMenuMessage.GetMessage(19);
					break;
			}
			return result;
		}

		private void DefaultErrorPopupUpdate(int _inputCode) {
			if (_inputCode == -1) {
				return;
			}

			errorPopup.setSuspendImmediately();
			errorPopupUpdate = null;
			if(resItemStorageEvent != null) {
				var listener = resItemStorageEvent;
				resItemStorageEvent = null;
				listener(false, errorPacket);
				errorPacket = null;
			}
		}

		private void BagIsFullErrorPopupUpdate(int _inputCode) {
			if (_inputCode == -1) {
				return;
			}

			// Result code 1 sets nextWebShop; any other code except -1 clears it.
			nextWebShop = _inputCode == 1;

			// Suspending stops Update from polling again, and clearing the handler keeps it from
			// running twice.
			errorPopup.setSuspendImmediately();
			errorPopupUpdate = null;
			if(resItemStorageEvent != null) {
				var listener = resItemStorageEvent;
				resItemStorageEvent = null;
				// Failure is reported together with the stored error packet, which is then
				// released.
				listener(false, errorPacket);
				errorPacket = null;
			}
		}

		private void StorageIsFullErrorPopupUpdate(int _inputCode) {
			if (_inputCode == -1) {
				return;
			}

			nextWebShop = _inputCode == 1;

			errorPopup.setSuspendImmediately();
			errorPopupUpdate = null;
			if(resItemStorageEvent != null) {
				var listener = resItemStorageEvent;
				resItemStorageEvent = null;
				listener(false, errorPacket);
				errorPacket = null;
			}
		}

		private void SetErrorPopupUpdate(UpdateErrorPopupEventDelegate _update) {
			errorPopupUpdate = _update;
		}
	}
}
