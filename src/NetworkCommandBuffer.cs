namespace Briletro
{
	/// <summary>
	/// The field's outgoing requests: each Send* builds its request and sends it at once over the
	/// NetworkClient's current connection. Nothing is sent while there is no connection.
	/// </summary>
	public class NetworkCommandBuffer
	{
		private NetworkClient _networkClient;

		public NetworkCommandBuffer(NetworkClient networkClient)
		{
			_networkClient = networkClient;
		}

		/// <summary>
		/// Returns whether the request was handed to the connection.
		/// </summary>
		public bool Send(RequestPacketBase packet)
		{
			if (_networkClient == null || _networkClient.peer == null)
			{
				return false;
			}
			return _networkClient.peer.Send(packet);
		}

		/// <summary>
		/// Asks who the treasure map item trades with; answered by OnRecvTreasureHuntGetTradeParam.
		/// </summary>
		public void SendTreasureHuntGetTradeParam(long itemUniqueId)
		{
			TreasureHuntReq req = new TreasureHuntReq(TreasureHuntOperationCode.GetTreasureTradeParam);
			req.CheckItemUniqueId = itemUniqueId;
			Send(req);
		}

		/// <summary>
		/// Trades the treasure map item for its treasure; the map item is used up.
		/// </summary>
		public void SendTreasureHuntGetTreasure(long itemUniqueId)
		{
			TreasureHuntReq req = new TreasureHuntReq(TreasureHuntOperationCode.GetTreasure);
			req.RemoveItemUniqueId = itemUniqueId;
			Send(req);
		}

		//-----------------------------------------------------------
		// title: walking and presence
		//-----------------------------------------------------------
		/// <summary>
		/// The player's new place; others see it as a MoveEvent.
		/// </summary>
		public void SendMove(UnityEngine.Vector3 position, float rotationY, MoveInterpolation moveMode)
		{
			Send(new MoveReq(new Vector3Parameter(position.x, position.y, position.z), rotationY, moveMode));
		}

		/// <summary>
		/// Moves the trade on to the state (Cancel with id 0 cancels the current one).
		/// </summary>
		public void SendDealingProgress(int dealingId, DealingState state)
		{
			Send(new DealingProgressReq(dealingId, state));
		}

		/// <summary>
		/// Offers the items and money in the trade.
		/// </summary>
		public void SendDealingItemChoice(int dealingId, TradePacketParameter tradeDataPacket)
		{
			Send(new DealingItemChoiceReq(dealingId, tradeDataPacket));
		}

		/// <summary>
		/// Joins (accept) or declines the bond that invited this player.
		/// </summary>
		public void SendBondConfirm(int bondId, bool accept)
		{
			Send(new BondConfirmReq(bondId, accept));
		}
	

		//--- social: storage (warehouse) ---

		public void SendItemStorageExtendReq(string authToken)
		{
			Send(new ItemStorageExtendReq(authToken));
		}

		public void SendItemStorageListPageReq(int startIndex, int endIndex, SortItemStorageParameter sortType, int filterAlchemyMaterial, int filterWeapon, int filterProtectors, int filterOthers)
		{
			ItemStorageListPageReq req = new ItemStorageListPageReq();
			req.StartIndex = startIndex;
			req.EndIndex = endIndex;
			req.SortType = sortType;
			req.FilterAlchemyMaterial = filterAlchemyMaterial;
			req.FilterWeapon = filterWeapon;
			req.FilterProtectors = filterProtectors;
			req.FilterOthers = filterOthers;
			Send(req);
		}

		public void SendItemStorageMoveReq(ItemUniqueIdWithStackParameter[] sendItem, ItemUniqueIdWithStackParameter[] receiveItem)
		{
			Send(new ItemStorageMoveReq(sendItem, receiveItem));
		}

		public void SendItemStorageNumReq()
		{
			Send(new ItemStorageNumReq());
		}
	}
}
