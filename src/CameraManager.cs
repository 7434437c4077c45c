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
	}
}
