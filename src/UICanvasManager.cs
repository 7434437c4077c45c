/*
 * Creates UICanvas objects by integer id on first request, caches them, and puts them all under
 * one root GameObject that is made on the first request too. CanvasType names that share a value
 * resolve to the same canvas. deleteAll destroys every canvas and the root, and the next getCanvas
 * then starts afresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 画面のキャンバスを番号で持つ. キャンバスは初めて求められた時に作られ, 番号が大きいほど手前に描かれる.
	/// </summary>
	public class UICanvasManager
	{
		/// <summary>
		/// キャンバスの番号. ファイルによって呼び名が違うものは同じ値にしてある.
		/// </summary>
		public enum CanvasType
		{
			FIELD = 0,
			FIELD_SELECT_LIST = 6,
			SYSTEM_MENU = 12,
			UIFIELDMENU = 14,
			FIELD_QUEST_SELECT = 14,
			MENU_LIST2 = 16,
			FIELD_POPUP_LOW = 19,
			ITEM_LIST = 19,
			UIFIELDTRADE = 19,
			NOTICE_BOARD = 19,
			RecoverResponse = 24,
			FIELD_POPUP_HIGH = 26,
			UIFIELDMENUPOPUP = 26,
			TRADE_DIALOG = 26,
			POPUP = 26,
			POPUP_WINDOW = 26,
			CommonMessage = 26,
			VERY_FRONT_MENU = 28,
			MAX = 31,
		}

		private static UICanvasManager instance;

		private GameObject root;
		private Dictionary<int, UICanvas> canvases = new Dictionary<int, UICanvas>();

		public static UICanvasManager getInstance()
		{
			if (instance == null) {
				instance = new UICanvasManager();
			}
			return instance;
		}

		//! 番号のキャンバス. 無ければ作る.
		public UICanvas getCanvas(int id)
		{
			UICanvas canvas;
			// A lookup miss creates the canvas, so any int yields a canvas, even one not named in
			// CanvasType.
			if (canvases.TryGetValue(id, out canvas) == false) {
				if (root == null) {
					root = new GameObject("UICanvasRoot");
				}
				canvas = new UICanvas(id, root.transform);
				canvases.Add(id, canvas);
			}
			return canvas;
		}

		public UICanvas getCanvas(CanvasType id)
		{
			return getCanvas((int)id);
		}

		//! 全てのキャンバスを消す.
		public void deleteAll()
		{
			foreach (UICanvas canvas in canvases.Values) {
				canvas.destroy();
			}
			canvases.Clear();
			// The root is destroyed after its canvases and set to null, so the next getCanvas
			// builds a new root.
			if (root != null) {
				Object.Destroy(root);
				root = null;
			}
		}
	}
}
