namespace Briletro
{
  /// <summary>
  /// Moves items between the bag and the storage in one go: SendItem from the bag into storage,
  /// ReceiveItem from storage into the bag (either may be empty). Answered by InventoryUpdateEvent.
  /// </summary>
  public class ItemStorageMoveReq : RequestPacketBase
  {
    public ItemUniqueIdWithStackParameter[] SendItem;
    public ItemUniqueIdWithStackParameter[] ReceiveItem;

    public ItemStorageMoveReq(ItemUniqueIdWithStackParameter[] sendItem, ItemUniqueIdWithStackParameter[] receiveItem)
    {
      SendItem = sendItem;
      ReceiveItem = receiveItem;
    }

    public override RequestCode GetRequestCode()
    {
      return RequestCode.ItemStorageMove;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(2);
      writer.WriteParameterCode(0);
      writer.WriteParameterPacketArray(SendItem, 0, SendItem.Length);
      writer.WriteParameterCode(1);
      writer.WriteParameterPacketArray(ReceiveItem, 0, ReceiveItem.Length);
    }
  }
}
