namespace Briletro
{
  /// <summary>
  /// Posts a text on the notice board, with or without the writer's name; answered by
  /// NoticeBoardPostEvent.
  /// </summary>
  public class NoticeBoardPostReq : RequestPacketBase
  {
    public int NoticeBoardId;
    public string Text;
    public bool IsDispName;

    public NoticeBoardPostReq(int noticeBoardId, string text, bool isDispName)
    {
      NoticeBoardId = noticeBoardId;
      Text = text;
      IsDispName = isDispName;
    }

    public override RequestCode GetRequestCode()
    {
      return RequestCode.NoticeBoardPost;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(3);
      writer.WriteParameterCode(0);
      writer.WritePackInt32(NoticeBoardId);
      writer.WriteParameterCode(1);
      writer.WriteString(Text);
      writer.WriteParameterCode(2);
      writer.WriteBool(IsDispName);
    }
  }
}
