/*
 * Treasure hunt request: the operation is set at construction, and both item unique ids stay 0
 * unless the caller assigns them.
 */
namespace Briletro
{
  public class TreasureHuntReq : RequestPacketBase
  {
    public TreasureHuntOperationCode Operation;
    public long CheckItemUniqueId;
    public long RemoveItemUniqueId;
    
    private enum ParameterCode
    {
      Operation = 0,
      CheckItemUniqueId = 1,
      RemoveItemUniqueId = 2,
    }
    
    public TreasureHuntReq(TreasureHuntOperationCode inOperation)
    {
      this.Operation = inOperation;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TreasureHunt;
    }
    
    /// <summary>
    /// Three code–value pairs follow the ParameterCode order: the operation as one byte under 0,
    /// then the check and remove ids as longs under 1 and 2.
    /// </summary>
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(3);
      writer.WriteParameterCode(0);
      writer.WriteByte(((byte)(Operation)));
      writer.WriteParameterCode(1);
      writer.WriteLong(CheckItemUniqueId);
      writer.WriteParameterCode(2);
      writer.WriteLong(RemoveItemUniqueId);
    }
  }
}
