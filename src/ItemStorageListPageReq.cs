/*
 * Builds and serializes a request for one page of stored items: the request code, a count of seven
 * parameters, then each field tagged with its parameter code 0 to 6 in fixed order.
 */
namespace Briletro
{
  /// <summary>
  /// Asks for the stored items from StartIndex to EndIndex in the given order and filters (0 = no
  /// filter). Answered by ItemStorageListPageEvent.
  /// </summary>
  public class ItemStorageListPageReq : RequestPacketBase
  {
    public int StartIndex;
    public int EndIndex;
    public SortItemStorageParameter SortType;
    public int FilterAlchemyMaterial;
    public int FilterWeapon;
    public int FilterProtectors;
    public int FilterOthers;

    public override RequestCode GetRequestCode()
    {
      return RequestCode.ItemStorageListPage;
    }

    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      // This count must match the seven code and value pairs written below.
      writer.WriteParameterCount(7);
      writer.WriteParameterCode(0);
      writer.WritePackInt32(StartIndex);
      writer.WriteParameterCode(1);
      writer.WritePackInt32(EndIndex);
      writer.WriteParameterCode(2);
      // The sort order goes out as a single byte, so its value must fit in 0 to 255.
      writer.WriteByte((byte)SortType);
      writer.WriteParameterCode(3);
      writer.WritePackInt32(FilterAlchemyMaterial);
      writer.WriteParameterCode(4);
      writer.WritePackInt32(FilterWeapon);
      writer.WriteParameterCode(5);
      writer.WritePackInt32(FilterProtectors);
      writer.WriteParameterCode(6);
      writer.WritePackInt32(FilterOthers);
    }
  }
}
