using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! カメラを向くスクリプト (ビルボード).
	//! Each LateUpdate it turns its object to face the same way as the target, or the main
	//! camera while no target is set.
	//===============================================================
	public class CameraFacing : MonoBehaviour
	{
		private Transform _target;
		private BillboardType _type;

		//! @brief 向かせる対象を設定.
		//! @param target 対象、nullの場合はMainカメラ.
		//! @param type 向かせるタイプ.
		public void SetTarget(Transform target, BillboardType type)
		{
			_target = target;
			_type = type;
		}

		protected void LateUpdate()
		{
			Transform target = _target;
			if (target == null && Camera.main != null) {
				target = Camera.main.transform;
			}
			if (target == null) {
				return;
			}
			transform.LookAt(transform.position + target.rotation * Vector3.forward, target.rotation * Vector3.up);
		}
	}
}
