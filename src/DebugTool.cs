using System.Diagnostics;
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! デバッグユーティリティ.
	//===============================================================
	public static class DebugTool
	{
		//-----------------------------------------------------------
		/// @name Debug
		//-----------------------------------------------------------
		//! ログ出力.
		//! @param object メッセージ.
		[Conditional("_DEBUG")]
		public static void Log(object message)
		{
		}

		//! 書式付きログ出力.
		//! @param string フォーマット.
		//! @param string... 可変引数.
		[Conditional("_DEBUG")]
		public static void LogFormat(string format, params object[] args)
		{
		}

		//! 警告ログ出力.
		//! @param object メッセージ.
		[Conditional("_DEBUG")]
		public static void LogWarning(object message)
		{
		}

		//! 書式付き警告ログ出力.
		//! @param string フォーマット.
		//! @param string... 可変引数.
		[Conditional("_DEBUG")]
		public static void LogWarningFormat(string format, params object[] args)
		{
		}

		//! エラーログ出力.
		//! @param object メッセージ.
		[Conditional("_DEBUG")]
		public static void LogError(object message)
		{
		}

		//! 書式付きエラーログ出力.
		//! @param string フォーマット.
		//! @param string... 可変引数.
		[Conditional("_DEBUG")]
		public static void LogErrorFormat(string format, params object[] args)
		{
		}

		//! 点を描画.
		//! @param Vector3 点の位置.
		//! @param float スケール.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawPoint(Vector3 position, float scale, Color color, float duration, bool depthTest)
		{
		}

		//! 点を描画.
		//! @param Vector3 点の位置
		//! @param float スケール
		//! @param float 継続時間.
		//! @param UnityEngine.Color 色
		[Conditional("_DEBUG")]
		public static void DrawPoint(Vector3 position, float scale, Color color, float duration)
		{
		}

		//! 点を描画.
		//! @param Vector3 点の位置
		//! @param float スケール
		//! @param UnityEngine.Color 色
		[Conditional("_DEBUG")]
		public static void DrawPoint(Vector3 position, float scale, Color color)
		{
		}

		//! 点を描画.
		//! @param Vector3 点の位置
		//! @param float スケール
		[Conditional("_DEBUG")]
		public static void DrawPoint(Vector3 position, float scale)
		{
		}

		//! 矩形を描画.
		//! @param Rect 矩形.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawRect(Rect rect, Color color, float duration, bool depthTest)
		{
		}

		//! 矩形を描画.
		//! @param Rect 矩形.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawRect(Rect rect, Color color, float duration)
		{
		}

		//! 矩形を描画.
		//! @param Rect 矩形.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawRect(Rect rect, Color color)
		{
		}

		//! 矩形を描画.
		//! @param Rect 矩形.
		[Conditional("_DEBUG")]
		public static void DrawRect(Rect rect)
		{
		}

		//! 線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
		{
		}

		//! 線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}

		//! 線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		//! 線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		[Conditional("_DEBUG")]
		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		//! 半直線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 方向.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
		}

		//! 半直線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 方向.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}

		//! 半直線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 方向.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		//! 半直線を描画.
		//! @param Vector3 始点.
		//! @param Vector3 方向.
		[Conditional("_DEBUG")]
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向ベクトル.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, Vector3 up, float radius, Color color, float duration, bool depthTest)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向ベクトル.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, Vector3 up, float radius, Color color, float duration)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, float radius, Color color, float duration)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向ベクトル.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, Vector3 up, float radius, Color color)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, float radius, Color color)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向ベクトル.
		//! @param float 半径.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, Vector3 up, float radius)
		{
		}

		//! 円形を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		[Conditional("_DEBUG")]
		public static void DrawCircle(Vector3 center, float radius)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		//! @param Quaternion 回転クォータニオン.
		//! @param UnityEngine.Color 色
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius, Quaternion rot, Color color, float duration, bool depthTest)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		//! @param Quaternion 回転クォータニオン.
		//! @param UnityEngine.Color 色
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius, Quaternion rot, Color color, float duration)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		//! @param UnityEngine.Color 色
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius, Color color, float duration)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		//! @param Quaternion 回転クォータニオン.
		//! @param UnityEngine.Color 色
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius, Quaternion rot, Color color)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		//! @param UnityEngine.Color 色
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius, Color color)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		//! @param Quaternion 回転クォータニオン.
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius, Quaternion rot)
		{
		}

		//! キューブを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 サイズ.
		[Conditional("_DEBUG")]
		public static void DrawCube(Vector3 center, Vector3 radius)
		{
		}

		//! 球を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		//! @param UnityEngine.Color 色
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawSphere(Vector3 center, float radius, Color color, float duration, bool depthTest)
		{
		}

		//! 球を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		//! @param UnityEngine.Color 色
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawSphere(Vector3 center, float radius, Color color, float duration)
		{
		}

		//! 球を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		//! @param UnityEngine.Color 色
		[Conditional("_DEBUG")]
		public static void DrawSphere(Vector3 center, float radius, Color color)
		{
		}

		//! 球を描画.
		//! @param Vector3 中心点.
		//! @param float 半径.
		[Conditional("_DEBUG")]
		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		//! 円柱を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawCylinder(Vector3 start, Vector3 end, float radius, Color color, float duration, bool depthTest)
		{
		}

		//! 円柱を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCylinder(Vector3 start, Vector3 end, float radius, Color color, float duration)
		{
		}

		//! 円柱を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawCylinder(Vector3 start, Vector3 end, float radius, Color color)
		{
		}

		//! 円柱を描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		[Conditional("_DEBUG")]
		public static void DrawCylinder(Vector3 start, Vector3 end, float radius)
		{
		}

		//! コーンを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawCone(Vector3 center, Vector3 dir, float angle, Color color, float duration, bool depthTest)
		{
		}

		//! コーンを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCone(Vector3 center, Vector3 dir, float angle, Color color, float duration)
		{
		}

		//! コーンを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawCone(Vector3 center, Vector3 dir, float angle, Color color)
		{
		}

		//! コーンを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		[Conditional("_DEBUG")]
		public static void DrawCone(Vector3 center, Vector3 dir, float angle)
		{
		}

		//! スポットを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawSpot(Vector3 center, Vector3 dir, float angle, Color color, float duration, bool depthTest)
		{
		}

		//! スポットを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawSpot(Vector3 center, Vector3 up, float angle, Color color, float duration)
		{
		}

		//! スポットを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawSpot(Vector3 center, Vector3 up, float angle, Color color)
		{
		}

		//! スポットを描画.
		//! @param Vector3 中心点.
		//! @param Vector3 方向.
		//! @param float 角度.
		[Conditional("_DEBUG")]
		public static void DrawSpot(Vector3 center, Vector3 up, float angle)
		{
		}

		//! カプセルを描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		//! @param bool 深度テストフラグ.
		[Conditional("_DEBUG")]
		public static void DrawCapsule(Vector3 start, Vector3 end, float radius, Color color, float duration, bool depthTest)
		{
		}

		//! カプセルを描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		//! @param float 継続時間.
		[Conditional("_DEBUG")]
		public static void DrawCapsule(Vector3 start, Vector3 end, float radius, Color color, float duration)
		{
		}

		//! カプセルを描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawCapsule(Vector3 start, Vector3 end, float radius, Color color)
		{
		}

		//! カプセルを描画.
		//! @param Vector3 始点.
		//! @param Vector3 終端.
		//! @param float 半径.
		[Conditional("_DEBUG")]
		public static void DrawCapsule(Vector3 start, Vector3 end, float radius)
		{
		}

		//! ヒット した三角形を描画.
		//! @param RaycastHit レイキャストのヒット.
		//! @param UnityEngine.Color 色.
		[Conditional("_DEBUG")]
		public static void DrawHitTriangle(RaycastHit hit, Color color)
		{
		}
	}
}
