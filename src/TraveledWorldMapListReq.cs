/*
 * Requests the traveled world map list. Write emits only the request code and a parameter count of
 * zero.
 */
namespace Briletro
{
  public class TraveledWorldMapListReq : RequestPacketBase
  {
    
    public TraveledWorldMapListReq()
    {
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TraveledWorldMapList;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(0);
    }
  }
}
