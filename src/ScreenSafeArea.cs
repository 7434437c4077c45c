/*
 * Polls the device safe area through AndroidSafeArea and, when the rectangle changes, turns it
 * into fractions of the stored screen size. The near corner becomes the GetLeft and GetBottom
 * values, and the far corner becomes insets from the opposite edges for GetRight and GetTop.
 * Update must be called before the getters return anything but 0, and it needs Hardware.Initialize
 * first for a non-zero screen size.
 */
using UnityEngine;

namespace Briletro
{
    //===============================================================
    //! スクリーンのセーフエリアクラス.
    //===============================================================
    public class ScreenSafeArea
    {
        //-----------------------------------------------------------
        /// @name 内部変数
        //-----------------------------------------------------------
        private Vector2 _min;
        private Vector2 _max;
        /// <summary>
        /// Starts as an all-zero rectangle, so the first Update reporting any non-empty area always
        /// applies it.
        /// </summary>
        private Rect _lastSafeArea = new Rect(0, 0, 0, 0);

        //-----------------------------------------------------------
        /// @name 内部処理
        //-----------------------------------------------------------
        //! 画面回転やセーフエリアの更新.
        private Rect UpdateSafeArea()
        {
            float OffsetX, OffsetY, Width, Height;
            AndroidSafeArea.GetSafeAreaImpl(out OffsetX, out OffsetY, out Width, out Height);
            Rect resultSafeArea = new Rect(OffsetX, OffsetY, Width, Height);
            return resultSafeArea;
        }

        //! セーフエリア内の座標へ変換.
        private void ApplySafeArea(Rect safeArea)
        {
            _lastSafeArea = safeArea;

            // Convert safe area rectangle from absolute pixels to normalised anchor coordinates
            _min = safeArea.position;
            _max = safeArea.position + safeArea.size;
            int screenWidth, screenHeight;
            Hardware.GetOriginalScreenSize(out screenWidth, out screenHeight);
            _min.x /= screenWidth;
            _min.y /= screenHeight;
            _max.x /= screenWidth;
            _max.y /= screenHeight;

			// Turns the far corner into an inset: for a 1080x1920 screen and safe rect (0, 60,
			// 1080, 1780), max y is 1840/1920 = 0.958, so the top inset is 0.042 while the bottom
			// is 60/1920 = 0.031.
			_max.x = 1.0f - _max.x;
			_max.y = 1.0f - _max.y;
		}

		//-----------------------------------------------------------
		/// @name
		//-----------------------------------------------------------
		//! 更新処理.
		//! @return bool セーフエリアの設定内容に差分があるか。True：あり、False：なし.
		public bool Update()
		{
			bool result = false;
			Rect newSafeArea = UpdateSafeArea();
			// Rect equality compares each field exactly, so any pixel change counts as a
			// difference.
			if (newSafeArea != _lastSafeArea)
			{
				ApplySafeArea(newSafeArea);
				result = true;
			}
			return result;
		}

		//! @brief 左側のセーフエリアを取得.
		//! @return float 左側のセーフエリアサイズ.
		public float GetLeft()
		{
			return _min.x;
		}

		//! @brief 右側のセーフエリアを取得.
		//! @return float 右側のセーフエリアサイズ.
		public float GetRight()
		{
			return _max.x;
		}

		//! @brief 上側のセーフエリアを取得.
		//! @return float 上側のセーフエリアサイズ.
		public float GetTop()
		{
			return _max.y;
		}

        //! @brief 下側のセーフエリアを取得.
        //! @return float 下側のセーフエリアサイズ.
        public float GetBottom()
        {
            return _min.y;
        }
    }
}
