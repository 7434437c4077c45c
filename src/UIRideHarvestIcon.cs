/*
 * Shows a harvest button that follows a character's head on screen, with effects around it: an
 * icon effect while the button is available, and end or success effects when harvesting stops. The
 * constructor builds the button and starts loading the icon effect. LoadEffect must run before
 * PlayEndEffect or PlaySuccessEffect can show anything, since they return early while those
 * resources are null. Update creates the icon effect once its resource is ready, then repositions
 * the button and effect on every call. activeReserve gates SetActive, so once it is cleared,
 * requests to show the button hide it instead.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class UIRideHarvestIcon
	{
		/// <summary>
		/// Used as the button's hit area, 120 by 120.
		/// </summary>
		private const int Size = 120;
		private const int OffsetY = 60; // 上枠が採取ゲージに被らないように

		UICanvas            uiCanvas            = null;
		LegacyUIRawImageButton uiHarvestButton        = null;
		UIWrapEffect        uiIconEffect        = null;
		IResource           iconEffectRes       = null;
		UIWrapEffect        uiEndEffect         = null;
		IResource           endEffectRes        = null;
		UIWrapEffect        uiSuccessEffect     = null;
		IResource           successEffectRes    = null;
		Character           character           = null;
		/// <summary>
		/// Starts true. SetActiveReserve(false), PlayEndEffect and PlaySuccessEffect clear it, and
		/// only SetActiveReserve(true) sets it again.
		/// </summary>
		bool                activeReserve       = true;


		public UIRideHarvestIcon(
			UICanvas uiCanvas,
			LegacyUICreator uiCreator,
			FieldResource fieldResource)
		{
			this.uiCanvas = uiCanvas;

			// The button is parented to the canvas at index 15, while the effects are made on the
			// canvas passed in. Positions for both come from the passed canvas's coordinates.
			UICanvas combatCanvas = UICanvasManager.getInstance().getCanvas(15);
			UnityEngine.Object imgResoruce = UIResource.getResource(UIResource.NUM.IMG_012_LOCALIZE);

			uiHarvestButton = new LegacyUIRawImageButton(uiCreator);
			uiHarvestButton.SetParent(combatCanvas.canvasTransform);
			uiHarvestButton.SetAnchor(RectTransformAnchor.Center);
			uiHarvestButton.baseImage.SetImage(imgResoruce);
			uiHarvestButton.baseImage.SetUVPixel(0, 240, 512, 48);
			uiHarvestButton.baseImage.SetPosition(0, 80); // 操作ボタン(110)よりも前に置いて被らないように
			// The drawn size and the hit area are set separately. The collider is Size by Size,
			// not 1024 by 96.
			uiHarvestButton.SetSize(1024, 96);
			uiHarvestButton.SetColliderSize(Size, Size);

			// Only the icon effect is loaded here; the end and success effects wait for
			// LoadEffect.
			iconEffectRes = fieldResource.LoadHarvestIconEffect();
		}

		public void Destroy()
		{
			if (uiHarvestButton != null) { uiHarvestButton.Destroy(); uiHarvestButton = null; }
			if (uiIconEffect    != null) { uiIconEffect.setDestroyImmediately();   uiIconEffect  = null; }
			if (uiEndEffect     != null) { uiEndEffect.setDestroyImmediately();    uiEndEffect   = null; }
			if (uiSuccessEffect != null) { uiSuccessEffect.setDestroyImmediately();uiSuccessEffect = null; }
			character     = null;
		}

		public void LoadEffect(FieldResource fieldResource)
		{
			endEffectRes = fieldResource.LoadHarvestEndEffect();
			successEffectRes = fieldResource.LoadHarvestSuccessEffect();
		}

		public void Update()
		{
			// This is retried on each call until the resource is ready, and runs once, since
			// uiIconEffect is non-null afterwards. If the button is hidden at that moment, the
			// effect starts suspended to match it.
			if (uiIconEffect == null && iconEffectRes.IsReady())
			{
				UnityEngine.Object res = iconEffectRes.GetResource();

				uiIconEffect = new UIWrapEffect(uiCanvas);
				uiIconEffect.setPrefab(res);
				UIGlobal.uiManager.instantiateAndAdd(uiIconEffect);
				if (!uiHarvestButton.IsActive())
				{
					uiIconEffect.setSuspendImmediately();
				}
			}

			LocateObjects();
		}

		public void SetActiveReserve(bool b)
		{
			activeReserve = b;
			if (!b)
			{
				SetActive(false);
			}
		}

		public void SetActive(bool b)
		{
			if (b)
			{
				// Only a request to show is combined with activeReserve; hiding always goes
				// through. For example, SetActive(true) while activeReserve is false hides the
				// button and suspends the icon effect.
				b &= activeReserve;
			}
			uiHarvestButton.SetActive(b);

			if (uiIconEffect != null)
			{
				if (b) { uiIconEffect.resume(); }
				else   { uiIconEffect.setSuspendImmediately(); }
			}

			if (uiEndEffect != null)
			{
				// The end effect is only suspended here, never resumed. Resuming it happens in
				// PlayEndEffect.
				if (!b) { uiEndEffect.setSuspendImmediately(); }
			}
		}

		public bool IsActive()
		{
			return uiHarvestButton.IsActive();
		}

		public bool GetPushedFlag()
		{
			// A hidden button reports no push, even if its own pushed flag is set.
			if (!IsActive())
			{
				return false;
			}
			return uiHarvestButton.GetPushedFlag();
		}

		public void SetCharacter(Character inCharacter)
		{
			character = inCharacter;
		}

		public void LocateObjects()
		{
			// With no character, or a destroyed one, the button and effect stay where they were.
			if(Character.IsNullOrDestroy(character) == true)
			{
				return;
			}

			Vector3 pos;
			CameraManager.GetHeadViewPosition(character, 0f, 0.5f, out pos);

			UICoordinateSystem coords = uiCanvas.getCoords();

			// 上下左右が安全地帯外に飛び出してしまう場合は安全地帯内に移動する
			int limitMinX = (int)(coords.getLeftX() + OffsetY);
			// The top limit adds OffsetY twice, 120 in all, while the other sides add it once, 60.
			int limitMinY = (int)(coords.getTopY()  + OffsetY + OffsetY);
			int limitMaxX = (int)(coords.getWidth()  - coords.getRightX()  - OffsetY);
			int limitMaxY = (int)(coords.getHeight() - coords.getBottomY() - OffsetY);

			// The head's viewport position is converted to canvas pixels and then clamped. For
			// example, with a left inset of 0, a head projected to x 20 gives x 60.
			int x = (int)Mathf.Clamp(coords.convertFromViewportX(pos.x), limitMinX, limitMaxX);
			int y = (int)Mathf.Clamp(coords.convertFromViewportY(pos.y), limitMinY, limitMaxY);

			// The button is given -y while the icon effect below is given y. Keep this sign
			// difference when changing either call.
			uiHarvestButton.SetPosition(x, -y);

			if (uiIconEffect != null)
			{
				uiIconEffect.setPosition(x, y);
			}
		}

		public void PlayEndEffect()
		{
			// Clearing activeReserve first keeps later SetActive(true) calls from showing the
			// button again.
			activeReserve = false;
			uiHarvestButton.SetActive(false);

			int x = 0;
			int y = 0;

			// The end effect is placed where the icon effect was. If there is no icon effect yet,
			// it appears at 0,0.
			if (uiIconEffect != null)
			{
				x = uiIconEffect.getX();
				y = uiIconEffect.getY();
				uiIconEffect.setSuspendImmediately();
			}

			if (uiEndEffect == null)
			{
				if (endEffectRes == null)
				{
					return;
				}
				// If the resource is not ready, nothing plays and no retry is scheduled, so a
				// later call must try again.
				if (endEffectRes.IsReady())
				{
					UnityEngine.Object res = endEffectRes.GetResource();

					uiEndEffect = new UIWrapEffect(uiCanvas);
					uiEndEffect.setPrefab(res);
					UIGlobal.uiManager.instantiateAndAdd(uiEndEffect);
					uiEndEffect.setPosition(x, y);

					IEffect e = uiEndEffect.getEffect();
					// When the end effect finishes, it disables itself, keeps the button hidden
					// through SetActiveReserve(false), and also suspends any success effect.
					e.EffectFinished = delegate(IEffect end)
					{
						end.SetEnabled(false);
						SetActiveReserve(false);
						if (uiSuccessEffect != null)
						{
							uiSuccessEffect.setSuspendImmediately();
						}
					};
				}
			}
			else
			{
				// Later calls reuse the existing end effect, resuming it at the new position
				// instead of creating another.
				uiEndEffect.resume();
				uiEndEffect.setPosition(x, y);
			}
		}

		/// <summary>
		/// Follows the same steps as PlayEndEffect for the success effect. Its finish callback
		/// suspends the success effect itself, not the end effect.
		/// </summary>
		public void PlaySuccessEffect()
		{
			activeReserve = false;
			uiHarvestButton.SetActive(false);

			int x = 0;
			int y = 0;

			if (uiIconEffect != null)
			{
				x = uiIconEffect.getX();
				y = uiIconEffect.getY();
				uiIconEffect.setSuspendImmediately();
			}

			if (uiSuccessEffect == null)
			{
				if (successEffectRes == null)
				{
					return;
				}
				if (successEffectRes.IsReady())
				{
					UnityEngine.Object res = successEffectRes.GetResource();

					uiSuccessEffect = new UIWrapEffect(uiCanvas);
					uiSuccessEffect.setPrefab(res);
					UIGlobal.uiManager.instantiateAndAdd(uiSuccessEffect);
					uiSuccessEffect.setPosition(x, y);

					IEffect e = uiSuccessEffect.getEffect();
					e.EffectFinished = delegate (IEffect end)
					{
						end.SetEnabled(false);
						SetActiveReserve(false);
						uiSuccessEffect.setSuspendImmediately();
					};
				}
			}
			else
			{
				uiSuccessEffect.resume();
				uiSuccessEffect.setPosition(x, y);
			}
		}
	}
}
