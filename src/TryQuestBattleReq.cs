/*
 * Quest battle request. Write emits two parameters in order: the enemy party id as an int under
 * code 24, and the solo flag as a bool under code 120.
 */
namespace Briletro
{
  public class TryQuestBattleReq : RequestPacketBase
  {
    public bool soloMode;
    public int enemyPartyId;
    
    public TryQuestBattleReq(bool soloMode, int enemyPartyId)
    {
      this.soloMode = soloMode;
      this.enemyPartyId = enemyPartyId;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TryQuestBattle;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(2);
      writer.WriteParameterCode(24);
      writer.WriteInt(enemyPartyId);
      writer.WriteParameterCode(120);
      writer.WriteBool(soloMode);
    }
  }
}
