/*
 * House room entry request. The caller sets the fields after the empty constructor, and Write
 * sends them as ints under codes 0, 1 and 2: character, room, portal.
 */
namespace Briletro
{
  public class TryEnterHouseRoomReq : RequestPacketBase
  {
    public int CharacterId;
    public int RoomId;
    public int PortalId;
    
    public TryEnterHouseRoomReq()
    {
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TryEnterHouseRoom;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(3);
      writer.WriteParameterCode(0);
      writer.WriteInt(CharacterId);
      writer.WriteParameterCode(1);
      writer.WriteInt(RoomId);
      writer.WriteParameterCode(2);
      writer.WriteInt(PortalId);
    }
  }
}
