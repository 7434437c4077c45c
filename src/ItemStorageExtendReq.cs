namespace Briletro
{
  /// <summary>
  /// Buys one paid extension of the storage; the sign-in token goes with it so the server can
  /// charge the account. Answered by ItemStorageExtendEvent.
  /// </summary>
  public class ItemStorageExtendReq : RequestPacketBase
  {
    public string AuthToken;

    public ItemStorageExtendReq(string authToken)
    {
      AuthToken = authToken;
    }

    public override RequestCode GetRequestCode()
    {
      return RequestCode.ItemStorageExtend;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(1);
      writer.WriteParameterCode(0);
      writer.WriteString(AuthToken);
    }
  }
}
