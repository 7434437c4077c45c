/*
 * Places a quest-menu button at the bottom-right anchor over a separate background image and fades
 * both together. The two widgets are shown, hidden, positioned and tinted as a pair, while
 * IsActive reports only the button's state. Update must be called every frame to drive the fade. A
 * finished open fade leaves both at full alpha, and a finished close fade deactivates them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class LegacyUIQuestMenuIcon
	{
		private const float OpenAnimDuration = 0.2f;                   //!< 出現するアニメーション時間
		private const float CloseAnimDuration = 0.15f;                 //!< 閉じるアニメーション時間

		private enum AnimStateId
		{
			None = 0,
			Open = 1,
			Close = 2,
		}
		private AnimStateId _animState = AnimStateId.None;  //!< アニメーションの状態
		private float _currentTime = 0f;				    //!< 経過時間

		private Vector2 _rootPosition = new Vector2();

		private LegacyUIRawImageButton _uiQuestMenuButton = null;
		private LegacyUIRawImage _uiQuestMenuButtonBack = null;

		public LegacyUIQuestMenuIcon(RectTransform parent, LegacyUICreator uiCreator)
		{
			Object iconResource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			Object bishamonResource = UIResource.getResource(UIResource.NUM.LOGO_BISHAMON);

			_uiQuestMenuButtonBack = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_uiQuestMenuButtonBack.SetParent(parent);
			_uiQuestMenuButtonBack.SetAnchor(RectTransformAnchor.RightBottom);
			_uiQuestMenuButtonBack.SetImage(iconResource);
			_uiQuestMenuButtonBack.SetUVPixel(160, 872, 72, 72);
			_uiQuestMenuButtonBack.SetSize(72f, 72f);

			_uiQuestMenuButton = new LegacyUIRawImageButton(uiCreator);
			_uiQuestMenuButton.SetParent(parent);
			_uiQuestMenuButton.SetAnchor(RectTransformAnchor.RightBottom);
			_uiQuestMenuButton.baseImage.SetImage(bishamonResource);
			_uiQuestMenuButton.baseImage.SetUVPixel(448, 72, 64, 72);
			_uiQuestMenuButton.SetSize(64f, 72f);
			// The collider is 100 wide against the 64-wide image and is offset by -18 in x,
			// shifting the extra width toward negative x.
			_uiQuestMenuButton.SetColliderSize(100f, 72f);
			_uiQuestMenuButton.SetColliderOffSet(new Vector2(-18f, 0f));
		}
		
		public void Destroy()
		{
			if(_uiQuestMenuButton != null)
			{
				_uiQuestMenuButton.Destroy();
				_uiQuestMenuButton = null;
			}
			if(_uiQuestMenuButtonBack != null)
			{
				_uiQuestMenuButtonBack.Destroy();
				_uiQuestMenuButtonBack = null;
			}
		}
		
		/// <summary>
		/// Unlike the present-box icon, the fade advances on every call regardless of any other
		/// state.
		/// </summary>
		public void Update()
		{
			UpdateAnimation();
		}
		
		public bool GetPushedFlag()
		{
			return _uiQuestMenuButton.GetPushedFlag();
		}
		
		public void SetActive(bool b)
		{
			_uiQuestMenuButton.SetActive(b);
			_uiQuestMenuButtonBack.SetActive(b);
		}
		
		public bool IsActive()
		{
			// Only the button is checked; SetActive keeps the back image in step with it.
			return _uiQuestMenuButton.IsActive();
		}
		
		public RectTransform GetRectTransform()
		{
			return _uiQuestMenuButton.baseImage.GetRectTransform();
		}
		
		public void SetPosition(float x, float y)
		{
			_rootPosition = new Vector2(x, y);
			this.SetPositionInternal(_rootPosition);
		}

		public Vector2 GetSize()
		{
			return _uiQuestMenuButton.GetSize();
		}

		public void SetEnableControl(bool b)
		{
			_uiQuestMenuButton.SetEnableControlReserve(b);

			this.SetEnableControlColorInternal(b);
		}

		/// <summary>
		/// When the overall state is enabled, the color follows the button's own reported state;
		/// when it is disabled, both widgets are tinted as disabled.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			_uiQuestMenuButton.SetEnableControl(enable);
			if (enable)
			{
				enable = _uiQuestMenuButton.GetEnableControl();
			}
			
			this.SetEnableControlColorInternal(enable);
		}

		//バナーが開くアニメーションを開始
		public void StartOpenAnimation()
		{
			_animState = AnimStateId.Open;
			_currentTime = 0f;

			// Alpha is set to zero before activation, so the icon never shows at full opacity
			// ahead of the fade.
			this.UpdateOpenAnimation(0f);
			this.SetActive(true);
		}
		
		//バナーが閉じるアニメーションを開始
		public void StartCloseAnimation()
		{	
			_animState = AnimStateId.Close;
			_currentTime = 0f;

			// Visibility is left on here; the widgets are deactivated only when the close fade
			// finishes in Update.
			this.UpdateCloseAnimation(0f);
		}
		
		private void SetPositionInternal(Vector2 drawPos)
		{
			// Only the button is moved right by half its width. For SetPosition(-40, 10) with the
			// 64-wide button, it sits at (-8, 10) and the back image at (-40, 10). Unlike the
			// present-box icon, y is not negated.
			_uiQuestMenuButton.SetPosition(drawPos.x + _uiQuestMenuButton.GetSize ().x * 0.5f, drawPos.y);
			_uiQuestMenuButtonBack.SetPosition(drawPos.x, drawPos.y);
		}

		private void SetEnableControlColorInternal(bool b)
		{
			_uiQuestMenuButton.SetEnableControlColor(b, Color.white);

			if (b)
			{
				_uiQuestMenuButtonBack.SetColor(Color.white);
			}
			else
			{
				// Multiplying by white leaves each component unchanged, so this is the disabled
				// colour itself.
				_uiQuestMenuButtonBack.SetColor(Color.white * UIGlobal.DISABLED_COLOR);
			}
		}

		//アニメーションの更新処理
		private void UpdateAnimation()
		{
			switch (_animState)
			{
			case AnimStateId.Open:
				_currentTime += Time.deltaTime;
				float t = Mathf.Clamp(_currentTime / OpenAnimDuration, 0f, 1f);
				this.UpdateOpenAnimation(t);
				// The last frame is drawn with t clamped to 1, so the fade ends at exactly full
				// alpha before the state returns to None.
				if (_currentTime >= OpenAnimDuration)
				{
					_animState = AnimStateId.None;
				}
				break;
			case AnimStateId.Close:
				_currentTime += Time.deltaTime;
				float t2 = Mathf.Clamp(_currentTime / CloseAnimDuration, 0f, 1f);
				this.UpdateCloseAnimation(t2);
				if (_currentTime >= CloseAnimDuration)
				{
					this.SetActive(false);
					_animState = AnimStateId.None;
				}
				break;
			default:
				break;
			}
		}

		//開くアニメーション
		private void UpdateOpenAnimation(float t)
		{
			float t2 = MathHelper.Lerp(0f, 1f, t);
			_uiQuestMenuButton.baseImage.SetAlphaColor(t2);
			_uiQuestMenuButtonBack.SetAlphaColor(t2);
		}
		
		//閉じるアニメーション
		private void UpdateCloseAnimation(float t)
		{
			float t2 = MathHelper.Lerp(1f, 0f, t);
			_uiQuestMenuButton.baseImage.SetAlphaColor(t2);
			_uiQuestMenuButtonBack.SetAlphaColor(t2);
		}
	}
}
