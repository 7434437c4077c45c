/*
 * Shows a 3D model of an item that the user can turn by dragging anywhere on the canvas. The
 * constructor creates the model wrapper, registers it with the UI manager while suspended, and
 * lays a gesture view over the canvas whose drag events rotate the model around Y. SetActive
 * resumes or suspends the model. SetItemData, LocateObjects and each rotation reapply one fixed
 * size and position.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Jobウエポンのモデル表示エリア。
	/// </summary>
	public class LegacyUIJobWeaponModelView
	{
		/// <summary>
		/// A horizontal drag of 100 px adds -75 to the Y rotation.
		/// </summary>
		private const float RotateSensitivity = 0.75f;

		// private 変数.

		private UICanvas _uiCanvas;
		private LegacyUIView _modelDragArea;
		private UIWrap3DModel _uiEquip3DModel;
		private LegacyUIGestureRecognizer _modelAreaGesture = new LegacyUIGestureRecognizer();

		public LegacyUIJobWeaponModelView(JobWeaponMenuContext context, UICanvas uiCanvas, LegacyUICreator uiCreator)
		{
			_uiCanvas = uiCanvas;
			// 3DモデルのGameObject作成
			_uiEquip3DModel = new UIWrap3DModel(_uiCanvas);
			_uiEquip3DModel.setIndependentResumeFlag(true);
			// The model stays suspended until SetActive(true) resumes it.
			_uiEquip3DModel.setSuspendImmediately();
			UIGlobal.uiManager.instantiateAndAdd(_uiEquip3DModel);

			// モデルドラッグ用
			RectTransform parent = _uiCanvas.canvasTransform;
			_modelDragArea = uiCreator.CreateGestureView(parent, _modelAreaGesture);
			// Sized here from the canvas orientation size; ResizeDragArea later uses the canvas
			// width and height.
			_modelDragArea.SetBoxColliderSize(context.fieldContext.canvasOrientation.GetCanvasSize());
			_modelAreaGesture.drag = OnDragModel;
		}

		public void Update()
		{
			_modelAreaGesture.Update();
		}

		/// <summary>
		/// 破棄。
		/// </summary>
		public void Destroy()
		{
			// ドラッグ用のボタン消す
			if (_modelDragArea != null)
			{
				UnityEngine.Object.DestroyImmediate(_modelDragArea.gameObject);
				_modelDragArea = null;
			}

			// 3DモデルのGameObject削除
			if (_uiEquip3DModel != null)
			{
				_uiEquip3DModel.setDestroyImmediately();
				_uiEquip3DModel = null;
			}
		}

		public void LocateObjects()
		{
			LocateObjectsForModel();
			ResizeDragArea();
		}

		/// <summary>
		/// 3Dモデルビューにデータを設定。
		/// </summary>
		public void SetItemData(ItemData inData, MasterDatas masterData, SaveData saveData)
		{
			// 3DモデルのGameObject作成
			_uiEquip3DModel.startLoadingItem(inData, masterData, saveData);
			LocateObjectsForModel();
		}

		/// <summary>
		/// 操作の有効・無効を設定。
		/// </summary>
		public void SetEnableControl(bool b)
		{
			// Both the view and the recognizer are toggled, so drags are ignored when disabled.
			_modelAreaGesture.GetView().SetUserInteractionEnabled(b);
			_modelAreaGesture.SetEnabled(b);
		}

		/// <summary>
		/// 表示・非表示。
		/// </summary>
		public void SetActive(bool b)
		{
			if (b)
			{
				_uiEquip3DModel.resume();
			}
			else
			{
				_uiEquip3DModel.setSuspendImmediately();
			}
		}

		/// <summary>
		/// モデルをドラッグした際の挙動。
		/// </summary>
		private void OnDragModel(LegacyUIGestureRecognizer sender, LegacyUIDragEvent e)
		{
			RotateModel(e.delta);
		}

		/// <summary>
		/// 3Dモデルのビューを回転させる。
		/// </summary>
		private void RotateModel(Vector2 delta)
		{
			// Y軸の回転
			_uiEquip3DModel.addRotationY(-delta.x * RotateSensitivity);

			// 回すと3Dモデルのパーツの位置がずれるので合わせる
			LocateObjectsForModel();
		}

		public void ResizeDragArea()
		{
			// Called from LocateObjects so the drag area keeps covering the whole canvas.
			_modelAreaGesture.GetView().SetBoxColliderSize(new Vector2((float)_uiCanvas.getWidth(), (float)_uiCanvas.getHeight()));
		}

		/// <summary>
		/// 3Dモデル用のオブジェクトを配置する。
		/// </summary>
		private void LocateObjectsForModel()
		{
			_uiEquip3DModel.setSize(220, 160);
			// A 220×160 model placed 400 from the screen's right x and 280 from its top y.
			_uiEquip3DModel.setPosition(UIGlobal.uiScreen.getRightX() - 400, UIGlobal.uiScreen.getTopY() + 280);
		}
	}
}
