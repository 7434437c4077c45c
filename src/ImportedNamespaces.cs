//! Namespaces that some files of the first commit import but take no name from: every name those
//! files use lives in Briletro. Declared empty so the using lines resolve.
namespace CidLib.Define
{
}

namespace Assets.Scripts.Common.Catalog
{
}

namespace Assets.Scripts.Field.Resource
{
}

// status: imported by StatusMenuStateEquip and UIEquipAdjustMenuStandardPositionItemList.
namespace Wizard
{
}

namespace MainData
{
}
