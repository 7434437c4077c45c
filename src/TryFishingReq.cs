/*
 * Fishing attempt request. Write declares three parameters, then emits the bait UID as a long
 * under code 0, the catch id as an int under 1, and the size as an int under 3.
 */
namespace Briletro
{
  public class TryFishingReq : RequestPacketBase
  {
    public long FishingBaitUID;
    public int CatchID;
    public int Size;
    
    public TryFishingReq(long fishingBaitUID, int catchID, int size)
    {
      FishingBaitUID = fishingBaitUID;
      CatchID = catchID;
      Size = size;
    }
    
    public override RequestCode GetRequestCode()
    {
      return RequestCode.TryFishing;
    }
    
    public override void Write(NetworkWriter writer)
    {
      writer.WriteRequestCode(GetRequestCode());
      writer.WriteParameterCount(3);
      writer.WriteParameterCode(0);
      writer.WriteLong(FishingBaitUID);
      writer.WriteParameterCode(1);
      writer.WriteInt(CatchID);
      writer.WriteParameterCode(3);
      writer.WriteInt(Size);
    }
  }
}
