using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The field camera: the engine camera the field looks through (Camera, the main camera
	/// unless one is set) and where it stands. SetFieldCamera(false) hands the camera to another
	/// controller (the room editor) and true gives it back to the field.
	/// </summary>
	public static partial class CameraManager
	{
		static Camera _camera;

		//! フィールドカメラが有効か
		public static bool isFieldCamera = true;

		public static Camera Camera
		{
			get { return _camera != null ? _camera : UnityEngine.Camera.main; }
			set { _camera = value; }
		}

		/// <summary>
		/// The camera's place; the origin without a camera.
		/// </summary>
		public static Vector3 CameraPos
		{
			get
			{
				Camera camera = Camera;
				return camera != null ? camera.transform.position : Vector3.zero;
			}
		}

		public static void SetFieldCamera(bool enabled)
		{
			isFieldCamera = enabled;
		}
	
		// ---- menus: the ride harvest icon ----

		/// <summary>
		/// The character's head in viewport coordinates (0-1 across the screen), moved by offsetX
		/// and offsetY in world units; without a camera it is the middle of the screen. The head
		/// is the model's head, or the character's place when no model is loaded.
		/// </summary>
		public static void GetHeadViewPosition(Character character, float offsetX, float offsetY, out Vector3 pos)
		{
			Vector3 head = character.modelObject != null ? character.modelObject.GetHeadPosition() : character.GetPosition();
			head += new Vector3(offsetX, offsetY, 0f);
			Camera camera = Camera;
			pos = camera != null ? camera.WorldToViewportPoint(head) : new Vector3(0.5f, 0.5f, 0f);
		}
	}
}
