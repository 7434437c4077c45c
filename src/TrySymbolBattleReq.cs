/*
 * Symbol battle request against a field enemy. Write emits the enemy id as an int under code 30,
 * then the solo flag as a bool under code 120, the code TryQuestBattleReq also uses for it.
 */
namespace Briletro
{
  public class TrySymbolBattleReq : RequestPacketBase
  {
    public int fieldEnemyId;
    public bool soloMode;
    
    public TrySymbolBattleReq(int fieldEnemyId, bool soloMode)
    {
      this.fieldEnemyId = fieldEnemyId;
      this.soloMode = soloMode;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TrySymbolBattle;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(2);
      writer.WriteParameterCode(30);
      writer.WriteInt(fieldEnemyId);
      writer.WriteParameterCode(120);
      writer.WriteBool(soloMode);
    }
  }
}
