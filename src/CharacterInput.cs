using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// The player's touch input for moving the character, fed by the field's touch panel
	/// (LegacyUISettingManagerInLoadingTouchPanel). A drag begun on the left half of the screen is
	/// the move stick: moveVector points from the press to the finger, length 1 at StickRadius
	/// pixels or more. A drag on the right half turns the camera: its motion gathers in
	/// cameraStick until the user of the input clears it (ResetCameraStick).
	/// </summary>
	public class CharacterInput
	{
		//! スティックの半径(ピクセル)
		public const float StickRadius = 100f;

		//! 移動入力 (-1～1)
		public Vector2 moveVector;

		//! カメラ入力 (前回のリセットからのドラッグ量)
		public Vector2 cameraStick;

		bool _enabled = true;
		bool _moveDragging;
		Vector2 _stickVector;

		public bool IsEnabled()
		{
			return _enabled;
		}

		/// <summary>
		/// Disabling drops the stick, so the character stops until a new drag.
		/// </summary>
		public void SetEnabled(bool enabled)
		{
			_enabled = enabled;
			if (!enabled)
			{
				_moveDragging = false;
				_stickVector = Vector2.zero;
				moveVector = Vector2.zero;
				cameraStick = Vector2.zero;
			}
		}

		/// <summary>
		/// Takes this frame's stick for the character.
		/// </summary>
		public void Execute(Character character)
		{
			moveVector = _enabled ? _stickVector : Vector2.zero;
		}

		public void ResetCameraStick()
		{
			cameraStick = Vector2.zero;
		}

		public void OnDrag(PointerEventData e)
		{
			if (e.pressPosition.x < Screen.width * 0.5f)
			{
				_moveDragging = true;
				_stickVector = (e.position - e.pressPosition) / StickRadius;
				if (_stickVector.magnitude > 1f)
				{
					_stickVector = _stickVector.normalized;
				}
			}
			else
			{
				cameraStick += e.delta;
			}
		}

		public void OnEndDrag(PointerEventData e)
		{
			if (_moveDragging)
			{
				_moveDragging = false;
				_stickVector = Vector2.zero;
			}
		}

		/// <summary>
		/// A tap is no drag: it stops the stick.
		/// </summary>
		public void OnPointerClick(PointerEventData e)
		{
			OnEndDrag(e);
		}
	}
}
