/*
 * Mining attempt request. After a parameter count of two, Write emits the tool UID as a long under
 * code 0 and the catch id as an int under code 1.
 */
namespace Briletro
{
  public class TryMiningReq : RequestPacketBase
  {
    public long MiningToolUID;
    public int CatchID;
    
    public TryMiningReq(long miningToolUID, int catchID)
    {
      MiningToolUID = miningToolUID;
      CatchID = catchID;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TryMining;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(2);
      writer.WriteParameterCode(0);
      writer.WriteLong(MiningToolUID);
      writer.WriteParameterCode(1);
      writer.WriteInt(CatchID);
    }
  }
}
