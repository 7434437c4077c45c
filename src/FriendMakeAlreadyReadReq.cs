namespace Briletro
{
  /// <summary>
  /// Marks every message from the friend as read (sent when the talk window closes).
  /// </summary>
  public class FriendMakeAlreadyReadReq : RequestPacketBase
  {
    public int FriendId;

    public FriendMakeAlreadyReadReq(int friendId)
    {
      FriendId = friendId;
    }

    public override RequestCode GetRequestCode()
    {
      return RequestCode.FriendMakeAlreadyRead;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(1);
      writer.WriteParameterCode(1);
      writer.WritePackInt32(FriendId);
    }
  }
}
