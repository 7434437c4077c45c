/*
 * Extends Unity's Text with helpers that toggle, colour and offset its Outline and Shadow effects,
 * adding a component only when one is first enabled. Setting a colour or an offset enables the
 * effect first, so the lookup that follows always finds a component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// ゲームで使う文字. Textに縁取り(Outline)と影(Shadow)の切り替えと, 位置と大きさの設定を足したもの.
	/// </summary>
	public class CustomText : Text
	{
		public void SetFontSize(int size)
		{
			fontSize = size;
		}

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		public bool IsActive()
		{
			return gameObject.activeSelf;
		}

		public void SetPosition(float x, float y)
		{
			rectTransform.anchoredPosition = new Vector2(x, y);
		}

		public void SetOutlineEnabled(bool enable)
		{
			Outline outline = GetComponent<Outline>();
			if (outline == null) {
				// Disabling when no Outline exists does nothing, rather than adding a disabled
				// component.
				if (enable == false) {
					return;
				}
				outline = gameObject.AddComponent<Outline>();
			}
			outline.enabled = enable;
		}

		public void SetOutlineColor(Color color)
		{
			SetOutlineEnabled(true);
			GetComponent<Outline>().effectColor = color;
		}

		public void SetShadowEnabled(bool enable)
		{
			Shadow shadow = getShadow();
			if (shadow == null) {
				if (enable == false) {
					return;
				}
				shadow = gameObject.AddComponent<Shadow>();
			}
			shadow.enabled = enable;
		}

		public void SetShadowColor(Color color)
		{
			SetShadowEnabled(true);
			getShadow().effectColor = color;
		}

		public void SetShadowOffset(Vector2 offset)
		{
			SetShadowEnabled(true);
			getShadow().effectDistance = offset;
		}

		//! 縁取り(Outlineも影の一種)でない影.
		private Shadow getShadow()
		{
			foreach (Shadow shadow in GetComponents<Shadow>()) {
				// Outline derives from Shadow, so GetComponents<Shadow> also returns outlines. The
				// exact type check keeps only the plain shadow.
				if (shadow.GetType() == typeof(Shadow)) {
					return shadow;
				}
			}
			return null;
		}
	}
}
