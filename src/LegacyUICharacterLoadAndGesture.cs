using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// メニューに出すキャラクター: the character a menu shows beside its panels (the status menu's
	/// party member, the ride menu's preview). It asks for the model through the shared
	/// CharacterLoader, puts the character at its place on the canvas (left or right half, or a
	/// point given by SetCharacterPositionOnCanvas), turns it with drags on modelDragArea, and keeps
	/// the field pose of each party member in characterStoreDatas for the menu to put back.
	/// </summary>
	public class LegacyUICharacterLoadAndGesture
	{
		//! 一回のドラッグ量あたりの回転 (度).
		public const float RotationSensitivity = 0.5f;

		public CharacterLoader characterLoader;
		public LegacyUICanvasAutorotation canvasOrientation;
		public LegacyUICharacterStoreData[] characterStoreDatas;

		public LegacyUIView modelDragArea;
		public LegacyUIGestureRecognizer modelAreaGesture = new LegacyUIGestureRecognizer();
		public LegacyUIGestureRecognizer mouseGesture = new LegacyUIGestureRecognizer();

		private int _orderInLayer;
		private Camera _worldCamera;
		private bool _left;
		private bool _positionOnCanvas;
		private Vector2 _canvasPosition;
		private float _scale = 1f;
		private Character _currentCharacter;
		private Character _shownCharacter;

		public void Init(int orderInLayer, Camera worldCamera)
		{
			_orderInLayer = orderInLayer;
			_worldCamera = worldCamera;
		}

		//! 左半分に出すか (false: 右半分).
		public void SetLeft(bool left)
		{
			_left = left;
			_positionOnCanvas = false;
		}

		//! キャンバス上の位置 (中心からの座標) に出す.
		public void SetCharacterPositionOnCanvas(float x, float y)
		{
			_canvasPosition = new Vector2(x, y);
			_positionOnCanvas = true;
		}

		public void SetCharacterScale(float scale)
		{
			_scale = scale;
		}

		public void SetModelGestureEnabled(bool enable)
		{
			modelAreaGesture.SetEnabled(enable);
			mouseGesture.SetEnabled(enable);
		}

		public void SetCurrentCharacter(Character character)
		{
			_currentCharacter = character;
		}

		public Character GetCurrentCharacter()
		{
			return _currentCharacter;
		}

		//! 画面の大きさが変わった: the character is put at its place again.
		public void Resize()
		{
			if (modelDragArea != null && canvasOrientation != null)
			{
				Vector2 size = canvasOrientation.GetCanvasSize();
				RectTransform rectTransform = modelDragArea.GetComponent<RectTransform>();
				if (rectTransform != null)
				{
					rectTransform.sizeDelta = new Vector2(size.x * 0.5f, size.y);
				}
			}
			if (!Character.IsNullOrDestroy(_currentCharacter))
			{
				LocateCharacter(_currentCharacter);
			}
		}

		/// <summary>
		/// モデルの準備: Ready when the character's model is there; otherwise the load is asked of
		/// the loader and the state tells what to set up once the loader is idle.
		/// </summary>
		public LegacyUICharacterState CheckModelReady(Character target, SaveData saveData, CharacterManager characterManager)
		{
			return CheckModelReady(target, saveData);
		}

		public LegacyUICharacterState CheckModelReady(Character target, SaveData saveData)
		{
			if (Character.IsNullOrDestroy(target))
			{
				return LegacyUICharacterState.None;
			}
			if (target.IsModelReady())
			{
				return LegacyUICharacterState.Ready;
			}
			return LegacyUICharacterState.WaitLoadCharacterRequest;
		}

		/// <summary>
		/// 作り直し: the model is built again from the character's (changed) avatar.
		/// </summary>
		public LegacyUICharacterState ReloadCharacter(Character target, SaveData saveData, CharacterManager characterManager)
		{
			if (Character.IsNullOrDestroy(target))
			{
				return LegacyUICharacterState.None;
			}
			return target.IsModelReady() ? LegacyUICharacterState.WaitLoadModelRequest : LegacyUICharacterState.WaitLoadCharacterRequest;
		}

		//! 読み込み後: the whole character is shown at its menu place.
		public void InitCharacter(Character target)
		{
			ActiveCharacter(target);
		}

		//! モデルだけ読み直した後.
		public void InitModel(Character target)
		{
			LocateCharacter(target);
		}

		public void InitCurrentCharacter()
		{
			InitCharacter(_currentCharacter);
		}

		public void InitCurrentModel()
		{
			InitModel(_currentCharacter);
		}

		/// <summary>
		/// 表示: the character is shown (the one shown before is hidden) at its place, turned to
		/// the camera, at the menu's scale.
		/// </summary>
		public void ActiveCharacter(Character target)
		{
			if (_shownCharacter != target && !Character.IsNullOrDestroy(_shownCharacter))
			{
				_shownCharacter.SetActive(false);
			}
			_shownCharacter = target;
			target.SetActive(true);
			target.Rotation = Quaternion.Euler(0f, 180f, 0f);
			LocateCharacter(target);
		}

		private void LocateCharacter(Character target)
		{
			target.SetScale(_scale);
			Vector2 position = _canvasPosition;
			if (!_positionOnCanvas && canvasOrientation != null)
			{
				Vector2 size = canvasOrientation.GetCanvasSize();
				position = new Vector2((_left ? -0.25f : 0.25f) * size.x, 0f);
			}
			else if (!_positionOnCanvas)
			{
				position = Vector2.zero;
			}
			target.Position = new Vector3(position.x, position.y, 0f);
		}

		//! ドラッグで回す.
		public void OnDragModel(LegacyUIGestureRecognizer sender, LegacyUIDragEvent e)
		{
			if (Character.IsNullOrDestroy(_currentCharacter))
			{
				return;
			}
			_currentCharacter.Rotation = _currentCharacter.Rotation * Quaternion.Euler(0f, -e.delta.x * RotationSensitivity, 0f);
		}

		//! 二本指の操作 (拡大縮小は無し).
		public void OnTouchManipulatorUpdate(LegacyUIGestureRecognizer sender, LegacyUIManipulatorEvent e)
		{
		}

		public void OnMouseManipulatorUpdate(LegacyUIGestureRecognizer sender, LegacyUIManipulatorEvent e)
		{
		}
	}
}
