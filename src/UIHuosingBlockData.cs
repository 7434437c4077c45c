/*
 * Holds the data for one housing block entry: its index, whether it is selected, and its item and
 * object data.
 */
namespace Briletro
{
/// <summary>
/// ハウジングブロック情報
/// </summary>
public class UIHuosingBlockData
{
   public int allIndex = 0;
   public bool selected = false;
   public UniqueItemData uniqueItemData = null;
   public ItemData masterItemData = null;
   public HousingObjectData objData = null;

}
}
