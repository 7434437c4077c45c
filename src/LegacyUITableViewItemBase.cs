/*
 * Base for a table's row parts, wrapping one GameObject and its RectTransform. The parent
 * constructor builds an object named after the runtime type, and the parameterless one leaves both
 * fields null for a subclass to fill.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// LegacyUITableViewに並べる表示部品の基底. 派生クラスが子のGameObjectを作る(または複製を包む).
	/// </summary>
	public class LegacyUITableViewItemBase
	{
		public GameObject gameObject;
		public RectTransform rectTransform;
		protected RectTransform _parent;

		//! 後から複製(Duplicate)を包むもの.
		public LegacyUITableViewItemBase()
		{
		}

		public LegacyUITableViewItemBase(RectTransform parent)
		{
			_parent = parent;
			gameObject = new GameObject(GetType().Name);
			rectTransform = gameObject.AddComponent<RectTransform>();
			// Passing false keeps the local layout values rather than the world position.
			rectTransform.SetParent(parent, false);
		}

		public virtual void SetSize(float width, float height)
		{
			rectTransform.sizeDelta = new Vector2(width, height);
		}

		public virtual void SetPosition(float x, float y)
		{
			rectTransform.anchoredPosition = new Vector2(x, y);
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			rectTransform.SetAnchor(anchor);
		}

		//! 表示中か(一覧の行は使わない間GameObjectごと隠す).
		public bool IsActive()
		{
			// Unlike SetActive, this checks for null, so it can be asked of an item whose object
			// is not set yet.
			return gameObject != null && gameObject.activeSelf;
		}

		//! 呼び出し側が付ける番号 (スキルのユニークidなど).
		public int tag;

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		//! 親の左上を基準に置く (x右, y下がマイナス).
		public void SetPosition2(float x, float y)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			rectTransform.anchoredPosition = new Vector2(x, y);
		}
	}
}
