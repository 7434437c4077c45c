/*
 * Base for legacy widgets rooted in one named GameObject with a RectTransform; subclasses size,
 * place, anchor, show and destroy that object through these methods.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 名前の付いたGameObject(RectTransform)一つを根に持つLegacy系のウィジェットの基底.
	/// </summary>
	public class LegacyUIObjectBase
	{
		public GameObject gameObject;
		protected RectTransform _rectTransform;

		public LegacyUIObjectBase(Transform parent, string name)
		{
			gameObject = new GameObject(name);
			_rectTransform = gameObject.AddComponent<RectTransform>();
			// Passing false keeps the local layout values instead of preserving the world
			// position.
			_rectTransform.SetParent(parent, false);
		}

		public virtual void Destroy()
		{
			// Setting gameObject to null makes a second Destroy do nothing; after that, SetActive
			// and IsActive throw NullReferenceException.
			if (gameObject != null) {
				Object.Destroy(gameObject);
				gameObject = null;
			}
		}

		public virtual void SetSize(float width, float height)
		{
			_rectTransform.sizeDelta = new Vector2(width, height);
		}

		public Vector2 GetSize()
		{
			return _rectTransform.sizeDelta;
		}

		public virtual void SetPosition(float x, float y)
		{
			_rectTransform.anchoredPosition = new Vector2(x, y);
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			_rectTransform.SetAnchor(anchor);
		}

		public virtual void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		public bool IsActive()
		{
			return gameObject.activeSelf;
		}

		//! 操作の有効・無効. 派生クラスが自分のボタンなどに伝える.
		public virtual void SetEnableControl(bool enable)
		{
		}
	}
}
