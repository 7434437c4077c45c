namespace Briletro
{
  /// <summary>
  /// Answers the group finder about one content: attend the gathered group (GroupFinderFixEntry)
  /// or cancel (GroupFinderFixCancel). Answered by GroupFinderEvent.
  /// </summary>
  public class GroupFinderReq : RequestPacketBase
  {
    public RequestCode Code;
    public int MstGroupFinderId;

    public GroupFinderReq(RequestCode code, int mstGroupFinderId)
    {
      Code = code;
      MstGroupFinderId = mstGroupFinderId;
    }

    public override RequestCode GetRequestCode()
    {
      return Code;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(1);
      writer.WriteParameterCode(0);
      writer.WritePackInt32(MstGroupFinderId);
    }
  }
}
