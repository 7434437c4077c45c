/*
 * Builds and serializes an equip request for one character. The constructor maps the chosen
 * classification to one of three request codes. Write then emits that code and exactly two
 * parameters: the character id and the whole item id array, from offset 0 to its full length.
 */
using UnityEngine;

//=============================================================================
///	装備送信ネットワークパケット
//=============================================================================
namespace Briletro
{
	public class EquipReq : RequestPacketBase
	{
		public enum Classification
		{
			Main,
			Sub,
			Avatar,
		};

		private RequestCode _requestCode;
		public int characterId;
		public long[] itemUniqueIds;

		public EquipReq(Classification classification, int characterId, long[] itemUniqueIds)
		{
			this.characterId		= characterId;
			this.itemUniqueIds	= itemUniqueIds;

			// Each enum value selects its own request code. A value outside the enum leaves
			// _requestCode at the default value of RequestCode.
			switch(classification)
			{
			case Classification.Main:
				_requestCode = RequestCode.Equip;
				break;
			case Classification.Sub:
				_requestCode = RequestCode.SubEquip;
				break;
			case Classification.Avatar:
				_requestCode = RequestCode.AvatarEquip;
				break;
			}
		}

		public override RequestCode GetRequestCode()
		{
			return _requestCode;
		}

		public override void Write(NetworkWriter writer)
		{
			writer.WriteRequestCode(GetRequestCode());
			// The count must match the two code-and-value pairs written below. itemUniqueIds must
			// not be null, because its Length is read.
			writer.WriteParameterCount(2);

			writer.WriteParameterCode(30);
			writer.WriteInt(this.characterId);

			writer.WriteParameterCode(44);
			writer.WriteLongArray(this.itemUniqueIds, 0, this.itemUniqueIds.Length);
		}
	}
}
