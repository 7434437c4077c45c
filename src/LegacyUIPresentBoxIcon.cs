/*
 * Shows a present-box button at the left edge with a number badge beside it. The icon fades in and
 * out, and the badge blinks while unclaimed presents remain. SetPresentBoxCount sets the badge
 * text and decides visibility, but the widgets only pick that up through Apply, which also honours
 * the flag set by SetActive. Update must be called every frame to run the fade and blink.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class LegacyUIPresentBoxIcon
	{
		private const float OpenAnimDuration = 0.2f;                   //!< 出現するアニメーション時間
		private const float CloseAnimDuration = 0.15f;                 //!< 閉じるアニメーション時間
		private const float LoopAnimDuration = 2f;                     //!< ループするアニメーション時間

		/// <summary>
		/// Open and Close each run for a fixed time. Open then passes into Loop, which runs until
		/// another animation starts, and Close ends in None.
		/// </summary>
		private enum AnimStateId
		{
			None = 0,
			Open = 1,
			Close = 2,
			Loop = 3,
		}
		private AnimStateId _animState = AnimStateId.None;  //!< アニメーションの状態
		private float _currentTime = 0f;				    //!< 経過時間

		private Vector2 _rootPosition = new Vector2();

		private LegacyUIRawImageButton _uiPresentBoxButton = null;
		private LegacyUIBadgeNumber _uiBadge = null;

		private bool _active = true;
		private bool _visiblePresentBoxCount = false;		// プレゼントボックスをcountを表示

		public LegacyUIPresentBoxIcon(RectTransform parent, LegacyUICreator uiCreator)
		{
			Object iconResource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);

			_uiPresentBoxButton = new LegacyUIRawImageButton(uiCreator);
			_uiPresentBoxButton.SetParent(parent);
            _uiPresentBoxButton.SetAnchor(RectTransformAnchor.LeftCenter);
			_uiPresentBoxButton.baseImage.SetImage(iconResource);
			_uiPresentBoxButton.baseImage.SetUVPixel(952, 400, 72, 72);
			_uiPresentBoxButton.SetSize(72f, 72f);
			_uiPresentBoxButton.SetColliderSize(72f, 72f);

			_uiBadge = new LegacyUIBadgeNumber(parent,uiCreator);
			_uiBadge.SetAnchor(RectTransformAnchor.LeftCenter);
		}

		public void Destroy()
		{
			if(_uiBadge != null)
			{
				_uiBadge.Destroy();
				_uiBadge = null;
			}
			if(_uiPresentBoxButton != null)
			{
				_uiPresentBoxButton.Destroy();
				_uiPresentBoxButton = null;
			}
		}

		/// <summary>
		/// While the count is zero no animation state changes, so a fade that was already started
		/// resumes only after a positive count is set.
		/// </summary>
		public void Update()
		{
			if(_visiblePresentBoxCount)
			{
				UpdateAnimation();
			}
		}

		public bool GetPushedFlag()
		{
			return _uiPresentBoxButton.GetPushedFlag();
		}
		
		// 全てのフィールドの未受け取りプレゼントの数をセット
		public void SetPresentBoxCount(int count, FieldMessageResource message)
		{
			string txt;
			// Counts above 99 show message 928 with "99" substituted instead of the raw number.
			if(count > 99)
			{
				txt = TextUtil.Replace(message.fieldMessage.GetMessage(928) , 99.ToString());
			}
			else
			{
				txt = count.ToString();
			}
			_uiBadge.SetText(txt);
			// This only records visibility; call Apply or SetActive afterwards for the widgets to
			// actually show or hide.
			if(count > 0)
			{
				_visiblePresentBoxCount = true;
			}
			else
			{
				_visiblePresentBoxCount = false;
			}
		}
		
		public void Apply()
		{
			if(this.IsActive())
			{
				_uiPresentBoxButton.SetActive(_visiblePresentBoxCount);
				_uiBadge.SetActive(_visiblePresentBoxCount);
			}
			else
			{
				_uiPresentBoxButton.SetActive(false);
				_uiBadge.SetActive(false);
			}
		}
		
		public void SetActive(bool b)
		{
			_active = b;
			Apply();
		}

		public bool IsActive()
		{
			return _active;
		}

		public RectTransform GetRectTransform()
		{
			return _uiPresentBoxButton.baseImage.GetRectTransform();
		}

		public void SetPosition(float x, float y)
		{
			_rootPosition = new Vector2(x, y);
			this.SetPositionInternal(_rootPosition);
		}

		public Vector2 GetSize()
		{
			return _uiPresentBoxButton.GetSize();
		}

		public void SetEnableControl(bool b)
		{
			_uiPresentBoxButton.SetEnableControlReserve(b);

			this.SetEnableControlColorInternal(b);
		}

		/// <summary>
		/// The argument is the overall enabled state. When it is true, the color follows the
		/// button's own reported state instead; when it is false, the icon is greyed regardless.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool enable)
		{
			_uiPresentBoxButton.SetEnableControl(enable);
			if (enable)
			{
				enable = _uiPresentBoxButton.GetEnableControl();
			}

			this.SetEnableControlColorInternal(enable);
		}

		//バナーが開くアニメーションを開始
		public void StartOpenAnimation()
		{
			_animState = AnimStateId.Open;
			_currentTime = 0f;

			this.UpdateOpenAnimation(0f);
			this.SetActive(true);
		}

		//バナーが閉じるアニメーションを開始
		public void StartCloseAnimation()
		{	
			_animState = AnimStateId.Close;
			_currentTime = 0f;

			this.UpdateCloseAnimation(0f);
		}
		
		private void SetPositionInternal(Vector2 drawPos)
		{
			// Position is given as the top-left corner with y growing downward, so it is moved to
			// the button centre and y is negated. For SetPosition(10, 20) and a 72 by 72 button,
			// the button goes to (46, -56) and the badge to (68, -26).
			Vector2 pos = drawPos + (_uiPresentBoxButton.GetSize() * 0.5f);

			_uiPresentBoxButton.SetPosition(pos.x, -pos.y);
			_uiBadge.SetPosition(pos.x + 22f, -(pos.y - 30f));
		}

		private void SetEnableControlColorInternal(bool b)
		{
			_uiPresentBoxButton.SetEnableControlColor(b, Color.white);

			if (b)
			{
				_uiBadge.SetColor(Color.white);
			}
			else
			{
				_uiBadge.SetColor(UIGlobal.DISABLED_COLOR);
			}
		}

		//アニメーションの更新処理
		private void UpdateAnimation()
		{
			switch (_animState)
			{
			case AnimStateId.Open:
				_currentTime += Time.deltaTime;
				// Clamping keeps alpha within 0..1; for example, 0.05 s into the 0.2 s fade gives
				// t = 0.25.
				float t = Mathf.Clamp(_currentTime / OpenAnimDuration, 0f, 1f);
				this.UpdateOpenAnimation(t);
				if (_currentTime >= OpenAnimDuration)
				{
					_animState = AnimStateId.Loop;	//アニメーションをループに
					_currentTime = 0f;
				}
				break;
			case AnimStateId.Close:
				_currentTime += Time.deltaTime;
				float t2 = Mathf.Clamp(_currentTime / CloseAnimDuration, 0f, 1f);
				this.UpdateCloseAnimation(t2);
				if (_currentTime >= CloseAnimDuration)
				{
					// SetActive(false) also clears _active, so the icon stays hidden through later
					// Apply calls until SetActive(true) or StartOpenAnimation.
					this.SetActive(false);
					_animState = AnimStateId.None;
				}
				break;
			case AnimStateId.Loop:
				//点滅
				float time = Time.time;
				float t3 = time / LoopAnimDuration;
			    t3 %= 1;
				this.UpdateLoopAnimation(t3);
				break;

			default:
				break;
			}
		}

		//開くアニメーションの更新処理
		private void UpdateOpenAnimation(float t)
		{
			float t2 = MathHelper.Lerp(0f, 1f, t);
			_uiPresentBoxButton.baseImage.SetAlphaColor(t2);
			_uiBadge.SetAlphaColor(t2);
		}

		//閉じるアニメーションの更新処理
		private void UpdateCloseAnimation(float t)
		{
			float t2 = MathHelper.Lerp(1f, 0f, t);
			_uiPresentBoxButton.baseImage.SetAlphaColor(t2);
			_uiBadge.SetAlphaColor(t2);
		}

		//点滅のアニメーションの更新処理
		private void UpdateLoopAnimation(float t)
		{
			// Only the badge blinks; the button keeps the alpha left by the open fade.
			float t2 = LegacyUIUtil.BlinkAnim(t);
			_uiBadge.SetAlphaColor(t2);
		}
	}
}
