/*
 * Abstract base for avatar data that returns neutral defaults from every virtual getter, so
 * subclasses override only what they support.
 */
namespace Briletro
{
    public abstract class ICharacterAvatarData
    {
        protected ICharacterAvatarData()
        {
        }

        public virtual CharacterAvatarType GetAvatarType()
        {
            return CharacterAvatarType.None;
        }

        public virtual AvatarWeaponInfo GetMainWeapon()
        {
            // A new cleared AvatarWeaponInfo is built on each call, so callers get a separate
            // instance every time.
            AvatarWeaponInfo info = new AvatarWeaponInfo();
            info.Clear();

            return info;
        }

        public virtual AvatarWeaponInfo GetSubWeapon()
        {
            AvatarWeaponInfo info = new AvatarWeaponInfo();
            info.Clear();

            return info;
        }

        public virtual GenderType GetGender()
        {
            return GenderType.Male;
        }

        /// <summary>
        /// -1 means no id.
        /// </summary>
        public virtual int GetId()
        {
            return -1;
        }

        public virtual bool IsHuman()
        {
            return false;
        }

        public virtual CoordinateData GetCoordinate()
        {
            // Null here, like GetHumanAvatar, lets callers check for a missing coordinate or human
            // avatar.
            return null;
        }

        public virtual HumanAvatarData GetHumanAvatar()
        {
            return null;
        }
    }
}
