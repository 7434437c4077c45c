using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Where a weapon model sits in one state (sheathed or drawn): the bone it hangs on and its
	/// local transform there. The setters store the value and put it on the weapon's root.
	/// </summary>
	public class ModelWeaponAttachData
	{
		public EquipmentBoneType equipmentBoneType = EquipmentBoneType.Root;
		public string boneName = string.Empty;
		public Vector3 position = Vector3.zero;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 scale = Vector3.one;

		public void SetPosition(Transform root, Vector3 pos)
		{
			position = pos;
			root.localPosition = pos;
		}

		public void SetRotation(Transform root, Quaternion rot)
		{
			rotation = rot;
			root.localRotation = rot;
		}

		public void SetScale(Transform root, Vector3 scale)
		{
			this.scale = scale;
			root.localScale = scale;
		}
	}
}
