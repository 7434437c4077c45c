namespace Briletro
{
  /// <summary>
  /// A friend talk request: Talk sends Message to the friend, UnreadLog asks for up to Count unread
  /// messages, PastLog for up to Count messages older than TalkTime (UTC ticks). Failures come back
  /// as FriendRefusalEvent, logs as FriendTalkListEvent.
  /// </summary>
  public class FriendReq : RequestPacketBase
  {
    public FriendRequest Request;
    public int FriendId;
    public int PartnerId;
    public string Message = string.Empty;
    public long TalkTime;
    public int Count;

    public FriendReq(FriendRequest request, int friendId)
    {
      Request = request;
      FriendId = friendId;
    }

    public override RequestCode GetRequestCode()
    {
      return RequestCode.Friend;
    }

    /// <summary>
    /// Codes as the friend events number them: 1 friend, 10 message, 11 time, 12 request; 2 the
    /// partner and 3 the count.
    /// </summary>
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(6);
      writer.WriteParameterCode(12);
      writer.WritePackInt32((int)Request);
      writer.WriteParameterCode(1);
      writer.WritePackInt32(FriendId);
      writer.WriteParameterCode(2);
      writer.WritePackInt32(PartnerId);
      writer.WriteParameterCode(10);
      writer.WriteString(Message);
      writer.WriteParameterCode(11);
      writer.WriteLong(TalkTime);
      writer.WriteParameterCode(3);
      writer.WritePackInt32(Count);
    }
  }
}
