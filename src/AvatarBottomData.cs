/*
 * Bottom pieces reuse every armor field and path helper unchanged.
 */
namespace Briletro
{
	public class AvatarBottomData : AvatarArmorData
	{
	}
}
