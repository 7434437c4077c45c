namespace Briletro
{
  /// <summary>
  /// Asks how many items the storage holds and its capacities. Answered by ItemStorageNumEvent.
  /// </summary>
  public class ItemStorageNumReq : RequestPacketBase
  {
    public override RequestCode GetRequestCode()
    {
      return RequestCode.ItemStorageNum;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(0);
    }
  }
}
