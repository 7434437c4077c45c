/*
 * Creates the effect from the prefab on instantiate, parents it to the canvas and moves it to the
 * stored position. setPrefab must be called before that happens.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIManagerに載せるエフェクト. Instantiateでプレハブからエフェクトを作り, キャンバスの上に置く.
	/// </summary>
	public class UIWrapEffect : UIBase
	{
		private Object prefab;
		private IEffect effect;

		public UIWrapEffect(UICanvas _uiCanvas) : base(_uiCanvas)
		{
		}

		public void setPrefab(Object _prefab)
		{
			prefab = _prefab;
		}

		public IEffect getEffect()
		{
			return effect;
		}

		protected override void createObjects()
		{
			effect = EffectManager.CreateEffect(prefab);
			effect.transform.SetParent(uiCanvas.canvasTransform, false);
			locate();
		}

		protected override void destroyObjects()
		{
			EffectManager.DestroyEffect(effect);
			effect = null;
		}

		protected override void showObjects(bool visible)
		{
			effect.gameObject.SetActive(visible);
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			locate();
		}

		//! 左上原点, y下向きの座標を, キャンバスの中央からの位置にする.
		private void locate()
		{
			// Skipped until createObjects, which calls locate itself.
			if (effect != null) {
				UICoordinateSystem coords = uiCanvas.getCoords();
				// On a 1280 by 720 canvas, x 100 and y 50 give a local position of (-540, 310).
				effect.transform.localPosition = new Vector3(x - coords.getWidth() / 2, coords.getHeight() / 2 - y, 0f);
			}
		}
	}
}
