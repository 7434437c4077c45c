/*
 * PvP battle request against one target. Write emits the request code, a count of one, and the
 * target id as an int under parameter code 0.
 */
namespace Briletro
{
  public class TryPvPBattleReq : RequestPacketBase
  {
    public int targetId;
    
    public TryPvPBattleReq(int inTargetId)
    {
      this.targetId = inTargetId;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TryPvPBattle;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(1);
      writer.WriteParameterCode(0);
      writer.WriteInt(targetId);
    }
  }
}
