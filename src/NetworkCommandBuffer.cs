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
