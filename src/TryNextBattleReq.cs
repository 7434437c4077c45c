/*
 * Next-battle request. Write emits only the request code and a parameter count of zero.
 */
namespace Briletro
{
  public class TryNextBattleReq : RequestPacketBase
  {
    public bool soloMode;
    
    public TryNextBattleReq(bool soloMode)
    {
      this.soloMode = soloMode;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TryNextBattle;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(0);
    }
  }
}
