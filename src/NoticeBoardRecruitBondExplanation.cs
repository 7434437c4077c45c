/*
 * A framed text panel for the bond explanation: a menu window with a wrapped white text area on
 * top, placed near the canvas's top-right corner. Open and Close start a horizontal slide by the
 * panel's width, and UpdateAnimation must be called each frame to advance it, with controls
 * disabled while it runs. rootAnimPosition, recorded by every SetPosition, is the resting spot
 * both slides return to or leave from.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class NoticeBoardRecruitBondExplanation : LegacyUIObjectBase
	{
		LegacyUIMenuWindow window;
		CustomText explanation;

		private const int Width = 488;
		private const int Height = 512;
		private const float ExplanationWidth = 396.0f;
		private const float ExplanationHeight = 376.0f;

		//アニメーション
		private enum AnimationType
		{
			None,
			Open,
			Close,
		}
		private AnimationType animType;
		private Vector2 animOffset;
		private Vector2 rootAnimPosition;
		private float currentAnimTime;
		private float animDuration;
		private UICanvas uiCanvas;

		public NoticeBoardRecruitBondExplanation( UICanvas _uiCanvas, LegacyUICreator _uiCreator) : base( _uiCanvas.canvasTransform, "BondExplanation" )
		{
			this.uiCanvas = _uiCanvas;
			window = new LegacyUIMenuWindow( this._rectTransform, _uiCreator );
			explanation = _uiCreator.CreateText();
			explanation.rectTransform.SetAnchor(RectTransformAnchor.Center);
			explanation.alignment = TextAnchor.UpperLeft;
			explanation.transform.SetParent( this._rectTransform, false );
			explanation.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			explanation.SetFontSize(22);
			explanation.horizontalOverflow = HorizontalWrapMode.Wrap;
			explanation.rectTransform.sizeDelta = new Vector2(ExplanationWidth, ExplanationHeight);

			// Size is set before SetPosition because the position math offsets the panel by half
			// of GetSize.
			SetSize( Width, Height );
			SetPosition();
		}

		public override void SetSize( float _width, float _height )
		{
			base.SetSize( _width, _height );
			window.SetSize( _width, _height );
		}

		public override void SetPosition( float _x, float _y )
		{
			base.SetPosition( _x, _y );
			// Every positioning call also records the resting point for the slide animations.
			rootAnimPosition = new Vector2(_x, _y);
		}

		public void SetPosition()
		{
			if( uiCanvas != null )
			{
				// Offsets by half the panel size from the canvas right and top and 90 units lower;
				// e.g. with right 640, top 360 and the default 488x512 size this gives (-640-244,
				// 360-256-90) = (-884, 14).
				float x = -uiCanvas.getCoords().getRightX();
				float y = uiCanvas.getCoords().getTopY();

				SetAnchor(RectTransformAnchor.TopRight);
				SetPosition( x -  (GetSize().x * 0.5f), y -  (GetSize().y * 0.5f) - 90.0f);
			}
		}

		public void SetEnabled(bool _enable)
		{
			window.SetEnableControl(_enable);
		}

		public void SetTitle( string _text )
		{
			window.SetTitle( _text );
		}

		public void SetExplanation( string _text )
		{
			explanation.text = _text;
		}

		public void Open()
		{
			StartOpenAnimation();
		}

		public void Close()
		{
			StartCloseAnimation();
		}

		public void StartOpenAnimation()
		{
			animType = AnimationType.Open;
			currentAnimTime = 0.0f;
			animDuration = 0.2f;
			// Starts one panel width (488 by default) to the right of the resting spot and slides
			// in over 0.2 seconds, with input off until the slide ends.
			animOffset = new Vector2(GetSize().x, 0.0f);
			_rectTransform.anchoredPosition = rootAnimPosition + animOffset;
			SetEnabled(false);
			SetActive(true);
		}
		public void StartCloseAnimation() {
			animType = AnimationType.Close;
			currentAnimTime = 0.0f;
			animDuration = 0.15f;
			animOffset = new Vector2(GetSize().x, 0.0f);
			// Close starts from the resting spot and slides the same width outward over 0.15
			// seconds.
			_rectTransform.anchoredPosition = rootAnimPosition;
			SetEnabled(false);
		}

		public bool IsAnimation() {
			return animType != AnimationType.None;
		}

		public void UpdateAnimation() {
			if( animType == AnimationType.None ) return;

			currentAnimTime += Time.deltaTime;

			// Elapsed fraction, e.g. 0.1 s into a 0.2 s open gives 0.5; it can exceed 1 on the
			// last frame, and the end step below snaps the position anyway.
			float per = currentAnimTime / animDuration;

			switch(animType) {
			case AnimationType.Open:
				_rectTransform.anchoredPosition = MathHelper.Lerp(rootAnimPosition + animOffset, rootAnimPosition, EaseHelper.QuadEaseOut(per));
				break;
			case AnimationType.Close:
				_rectTransform.anchoredPosition = MathHelper.Lerp(rootAnimPosition, rootAnimPosition + animOffset, EaseHelper.QuadEaseOut(per));
				break;
			}

			// An open re-enables controls and a close hides the panel; both reset to the resting
			// spot, so a closed panel reopens from the right place.
			if (currentAnimTime >= animDuration) {
				if (animType == AnimationType.Open) {
					SetEnabled(true);
				} else {
					SetActive(false);
				}
				_rectTransform.anchoredPosition = rootAnimPosition;
				animType = AnimationType.None;
			}
		}
	}
}
