namespace Briletro
{
  /// <summary>
  /// Asks for the posts of the notice board; answered by NoticeBoardGetLogEvent.
  /// </summary>
  public class NoticeBoardGetLogReq : RequestPacketBase
  {
    public int NoticeBoardId;

    public NoticeBoardGetLogReq(int noticeBoardId)
    {
      NoticeBoardId = noticeBoardId;
    }

    public override RequestCode GetRequestCode()
    {
      return RequestCode.NoticeBoardGetLog;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(1);
      writer.WriteParameterCode(0);
      writer.WritePackInt32(NoticeBoardId);
    }
  }
}
