using System;
using System.IO;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Saves a picture of the screen to the device's pictures. The permission request answers at
	/// once on this device (granted); Save captures the screen on the next Update and writes the PNG
	/// under Application.persistentDataPath with the name given.
	/// </summary>
	public static class Screenshot
	{
		static ScreenshotAuthorizationStatus _status = ScreenshotAuthorizationStatus.NotDetermined;
		static bool _requestFinished;
		static string _pendingFileName;
		static bool _finished = true;
		static bool _error;

		public static void RequestAuthorization()
		{
			_status = ScreenshotAuthorizationStatus.Authorized;
			_requestFinished = true;
		}

		public static bool IsRequestAuthorizationFinished()
		{
			return _requestFinished;
		}

		public static ScreenshotAuthorizationStatus GetAuthorizationStatus()
		{
			return _status;
		}

		/// <summary>
		/// Starts a save; the picture is taken by the next Update, IsFinished tells when it is done.
		/// </summary>
		public static void Save(string fileName)
		{
			_pendingFileName = fileName;
			_finished = false;
			_error = false;
		}

		public static void Update()
		{
			if (_finished || _pendingFileName == null)
			{
				return;
			}
			try
			{
				Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
				texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
				texture.Apply();
				File.WriteAllBytes(Path.Combine(Application.persistentDataPath, _pendingFileName), texture.EncodeToPNG());
				UnityEngine.Object.Destroy(texture);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				_error = true;
			}
			_pendingFileName = null;
			_finished = true;
		}

		public static bool IsFinished()
		{
			return _finished;
		}

		public static bool IsError()
		{
			return _error;
		}
	}
}
