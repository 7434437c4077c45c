using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIManagerに載せる3Dモデル表示: an item's model (a GameObject named after its equip display
	/// id) shown in the rectangle set by setPosition/setSize, turned about Y by addRotationY.
	/// The model is only visible while the view is shown.
	/// </summary>
	public class UIWrap3DModel : UIBase
	{
		private GameObject model;
		private float rotationY;

		public UIWrap3DModel(UICanvas _uiCanvas) : base(_uiCanvas)
		{
		}

		public void startLoadingItem(ItemData itemData, MasterDatas masterData, SaveData saveData)
		{
			destroyModel();
			if (itemData == null)
			{
				return;
			}
			model = new GameObject("equip_" + itemData.maleEquipDisplayId);
			rotationY = 0.0f;
			model.transform.localEulerAngles = new Vector3(0.0f, rotationY, 0.0f);
			model.SetActive(getSuspendFlag() == false);
		}

		public void addRotationY(float angle)
		{
			rotationY += angle;
			if (model != null)
			{
				model.transform.localEulerAngles = new Vector3(0.0f, rotationY, 0.0f);
			}
		}

		protected override void showObjects(bool visible)
		{
			if (model != null)
			{
				model.SetActive(visible);
			}
		}

		protected override void afterCalledSetSuspendOrSetDestroy(bool suspend)
		{
			base.afterCalledSetSuspendOrSetDestroy(suspend);
			if (suspend == false)
			{
				destroyModel();
			}
		}

		private void destroyModel()
		{
			if (model != null)
			{
				Object.Destroy(model);
				model = null;
			}
		}
	}
}
