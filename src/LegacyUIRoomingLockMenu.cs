//
//	LegacyUIRoomingLockMenu.cs
//	部屋簿NPC>カードゲーム ロックメニューUI
//
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A popup with one toggle row for each LockType and yes/no buttons. Presses are exposed as
	/// query methods rather than callbacks.
	/// </summary>
	public class LegacyUIRoomingLockMenu : LegacyUIAnimationObject
	{
		/// <summary>
		/// The enum order sets both the index into _aButton and the top-to-bottom row order. Max is
		/// the row count, not a row.
		/// </summary>
		public enum LockType
		{
			All,		// 全部
			Random,		// 誰でも
			Bond,		// 絆がある
			Friend,		// フレンド
			Favorite,	// お気に入り登録
			Max,
		}

		const float Width = 512f;
		const float Height = 600f;
		private const float ButtonWidth = 200f;
		private const float ButtonHeight = 80f;
		private const float INTERVAL_FADE_SIZE_Y = 56.0f;

		private LegacyUIPopupWindow _window;
		private LegacyUIRawImage _intervalFadeImage;

		const int INTERVAL_FADE_UV_START_Y = 352;
		const int INTERVAL_FADE_UV_SIZE_Y = 48;

		/// <summary>
		/// Indexed by (int)LockType and filled in the constructor.
		/// </summary>
		private LegacyUIHousingLockMenuItem[] _aButton = new LegacyUIHousingLockMenuItem[(int)LockType.Max];

		public LegacyUIRoomingLockMenu(RectTransform parent,
			LegacyUICreator uiCreator,
			FieldMessageResource message) : base(parent, "LockMenu")
		{
			Message LegacyUIHousingMessage = message.housingNpcuiMessage;

			SetAnchor(RectTransformAnchor.Center);
			SetAnimationType(AnimationType.Zoom);

			UnityEngine.Object ExchangeImage = UIResource.getResource(UIPreset.GetCommonTexture());

			_window = new LegacyUIPopupWindow(_rectTransform,uiCreator);
			_window.SetCloseButtonActive(false);
			_window.SetTitle(LegacyUIHousingMessage.GetMessage(5003));
			// Button 0 is the one GetPushedCancel checks and button 1 is the one GetPushedDecide
			// checks. The positions -124 and 124 put them left and right of centre.
			_window.CreateYesNo(LegacyUIHousingMessage.GetMessage(10022),LegacyUIHousingMessage.GetMessage(10023),false);
			_window.SetButtonSize(0,ButtonWidth,56f);
			_window.SetButtonPosition(0,-124f,56f);
			_window.SetButtonSize(1,ButtonWidth,56f);
			_window.SetButtonPosition(1,124,56f);

			// The image is anchored to the bottom with its pivot at its own bottom edge, so a
			// larger height grows it upward from a fixed base.
			_intervalFadeImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect,uiCreator);
			_intervalFadeImage.SetParent(_rectTransform);
			_intervalFadeImage.SetAnchor(RectTransformAnchor.Bottom);
			_intervalFadeImage.GetRectTransform().pivot = new Vector2(0.5f,0f);
			_intervalFadeImage.SetPosition(124, 28);
			_intervalFadeImage.SetImage(ExchangeImage);
			_intervalFadeImage.SetNinePatchBorder(24f, 0f, 24f, 0f);
			_intervalFadeImage.SetColor(new Color(0.5f,0.5f,0.5f,0.7f));
			// Starting at rate 0 gives the image zero height until a larger rate is set.
			SetIntervalFade(0f);

			// Each row parents itself to this menu. Rows get their positions later, through
			// SetSize and LocateObject.
			for (int i = 0; i < (int)LockType.Max;i++ ) {
				LegacyUIHousingLockMenuItem item = new LegacyUIHousingLockMenuItem(_rectTransform,message,uiCreator,(LockType)i);
				_aButton[i] = item;
			}
			// Must come after the rows exist, because SetSize calls LocateObject, which indexes
			// _aButton.
			SetSize(Width, Height);
		}


	#region choice_view_update

		public void SetIntervalFade(float rate) {
			// The rate scales both the on-screen height and the clipped texture rows, and it is
			// not clamped. For example, rate 0.5 gives height 28 and clipHeight 24, so clipY = 352
			// + 24 = 376. The clip's end stays at 400 (352+48) while its start moves.
			_intervalFadeImage.SetSize(ButtonWidth,INTERVAL_FADE_SIZE_Y * rate);
			int clipHeight = (int)((float)INTERVAL_FADE_UV_SIZE_Y * rate);
			int clipY = INTERVAL_FADE_UV_START_Y + (INTERVAL_FADE_UV_SIZE_Y - clipHeight);
			_intervalFadeImage.SetUVPixel(512,clipY,56,clipHeight);
		}

	#endregion

		public override void Destroy() {
			base.Destroy();
		}

		public override void SetSize(float width, float height)
		{
			base.SetSize(width,height);
			_window.SetSize(width,height);
			LocateObject();
		}

		private void LocateObject()
		{
			// ButtonWidth (200) is reused as the top row's y. Rows step down by 88, so the five
			// rows sit at 200, 112, 24, -64 and -152.
			float baseTop = ButtonWidth;

			for(int i = 0;i < (int)_aButton.Length;i++) {
				float nYOffset = baseTop - 88f * i;
				_aButton[i].SetPosition(0,nYOffset);
			}
		}

		/// <summary>
		/// フラグからUI△✕を決める
		/// </summary>
		public void SetLockFlag(HousingEnterFlag flag)
		{
			for(int i = 0;i < (int)_aButton.Length;i++) {
				LegacyUIHousingLockMenuItem cur = _aButton[i];
				HousingEnterFlag type = ConvertPacketParam(cur.lockType);
				// A row mapped to Free never shows as locked. Otherwise every bit of the row's
				// flag value must be present in flag, so a multi-bit value locks only when all of
				// its bits are set.
				bool isLock = (type != HousingEnterFlag.Free) && ((flag & type) == type);
				cur.SetLockActive(isLock);
			}
		}

		/// <summary>
		/// ボタンUIのロック表示状態取得
		/// </summary>
		public bool GetUILockValue(LockType type)
		{
			int index = (int)type;
			// There is no range check, so passing Max or any out-of-range value throws
			// IndexOutOfRangeException. The same holds for GetPushedItemButton.
			return _aButton[index].isLock;
		}

		/// <summary>
		/// ボタンのクリックチェック
		/// </summary>
		public bool GetPushedItemButton(LockType type)
		{
			int index = (int)type;
			return _aButton[index].GetPushedFlag();
		}

		/// <summary>
		/// 決定ボタンのクリックチェック
		/// </summary>
		public bool GetPushedDecide()
		{
			return (_window.GetPushedExtensionButtonType() == 1);
		}

		/// <summary>
		/// キャンセルボタンのクリックチェック
		/// </summary>
		public bool GetPushedCancel()
		{
			return (_window.GetPushedExtensionButtonType() == 0);
		}

		/// <summary>
		/// ロック中の項目から入室制限フラグを取得
		/// </summary>
		public HousingEnterFlag GetCurrentEnterFlag()
		{
			// Starts from Free and ORs in the value of each locked row. If no row is locked, the
			// result is Free unchanged.
			HousingEnterFlag flag = HousingEnterFlag.Free;
			for (int i = 0; i < (int)_aButton.Length; i++) {
				LegacyUIHousingLockMenuItem cur = _aButton[i];
				if (!cur.isLock) continue;
				flag |= ConvertPacketParam(cur.lockType);
			}
			return flag;
		}

		/// <summary>
		/// The default case, which covers Max, yields Free, and SetLockFlag treats Free as never
		/// locked.
		/// </summary>
		public static HousingEnterFlag ConvertPacketParam(LockType ui_type)
		{
			HousingEnterFlag packetParam = HousingEnterFlag.Free;
			switch (ui_type) {
					case LegacyUIRoomingLockMenu.LockType.All:		packetParam = HousingEnterFlag.All;		break;
					case LegacyUIRoomingLockMenu.LockType.Random:	packetParam = HousingEnterFlag.Random;	break;
					case LegacyUIRoomingLockMenu.LockType.Bond:		packetParam = HousingEnterFlag.Bond;	break;
					case LegacyUIRoomingLockMenu.LockType.Friend:	packetParam = HousingEnterFlag.Friend;	break;
					case LegacyUIRoomingLockMenu.LockType.Favorite:	packetParam = HousingEnterFlag.Favorite;	break;
					default: break;
			}
			return packetParam;
		}

		// class
		private class LegacyUIHousingLockMenuItem : LegacyUIObjectBase
		{
			/// <summary>
			/// The button and its collider are both sized to these values, so the whole row can be
			/// tapped.
			/// </summary>
			public const int Width = 438;
			public const int Height = 84;

			const int FALL_OFF_POS_X = 120;
			const int FALL_OFF_POS_Y = 0;

			const int TEXT_POS_X = 44;

			public LockType lockType;
			/// <summary>
			/// Written only through SetLockActive inside this class. GetPushedFlag reads the press
			/// but does not change it.
			/// </summary>
			public bool isLock;

			private LegacyUIRawImageButton _buttonObj;
			private LegacyUIRawImage _lockStateBase;
			private CustomText _lockStateText;
			private FieldMessageResource _message;

			public LegacyUIHousingLockMenuItem(RectTransform parent,FieldMessageResource message,LegacyUICreator uiCreator,LockType type) : base(parent,"LockType")
			{
				lockType = type;
				_message = message;
				_rectTransform.SetAnchor(RectTransformAnchor.Center);

				CreateObjects(uiCreator);

				SetSize(Width, Height);

				_buttonObj.SetText(GetButtonViewName(message,type));
			}

			private string GetButtonViewName(FieldMessageResource message, LockType type)
			{
				switch (type) {
						case LegacyUIRoomingLockMenu.LockType.All:		return message.housingNpcuiMessage.GetMessage(5004);
						case LegacyUIRoomingLockMenu.LockType.Random:	return message.housingNpcuiMessage.GetMessage(5005);
						case LegacyUIRoomingLockMenu.LockType.Bond:		return message.housingNpcuiMessage.GetMessage(5006);
						case LegacyUIRoomingLockMenu.LockType.Friend:	return message.housingNpcuiMessage.GetMessage(5007);
						case LegacyUIRoomingLockMenu.LockType.Favorite:	return message.housingNpcuiMessage.GetMessage(5010);
						default: break;
				}
				// Max or an unmatched type gets an empty label.
				return string.Empty;
			}


			private void CreateObjects(LegacyUICreator uiCreator)
			{
				UnityEngine.Object CommonImage = UIResource.getResource(UIPreset.GetCommonTexture());

				_buttonObj = new LegacyUIRawImageButton(uiCreator);
				_buttonObj.SetParent(_rectTransform);
				_buttonObj.SetAnchor(RectTransformAnchor.Center);
				// ボタン本体
				_buttonObj.baseImage.SetImage(CommonImage);
				_buttonObj.baseImage.SetUVPixel(512, 88, 56, 56);
				_buttonObj.baseImage.SetNinePatchBorder(24f, 24f, 24f, 24f);
				_buttonObj.SetSize(Width, Height);
				_buttonObj.SetColliderSize(Width, Height);
				_buttonObj.SetTextColor(UIPreset.GetNormalTextColor());
				_buttonObj.SetTextAlignment(TextAnchor.MiddleLeft);
				_buttonObj.SetTextPosition(new Vector2(TEXT_POS_X, 0));

				// ロック状態表示
				_lockStateBase = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect,uiCreator);
				_lockStateBase.SetParent(_rectTransform);
				_lockStateBase.SetAnchor(RectTransformAnchor.Center);
				_lockStateBase.SetImage(CommonImage);
				_lockStateBase.SetUVPixel(512, 88, 56, 56);
				_lockStateBase.SetNinePatchBorder(24f, 24f, 24f, 24f);
				_lockStateBase.SetSize(120,54);
				// The badge and the text at 363 share x = 120, so the text sits over the badge.
				_lockStateBase.SetPosition(FALL_OFF_POS_X, FALL_OFF_POS_Y);

				_lockStateText = uiCreator.CreateClipRectText();
				((RectTransform)_lockStateText.transform).SetAnchor(RectTransformAnchor.Center);
				_lockStateText.alignment = TextAnchor.MiddleCenter;
				_lockStateText.transform.SetParent(_rectTransform, false);
				_lockStateText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
				_lockStateText.SetFontSize(22);
				_lockStateText.rectTransform.anchoredPosition = new Vector2(120, 0);
			}

			public override void SetSize(float _width, float _height)
			{
				base.SetSize(_width, _height);
				// Only the button is resized. The badge and the text keep their fixed size and
				// position.
				_buttonObj.SetSize(_width,_height);
			}

			public void SetLockActive(bool b) {
				isLock = b;
				// Updates the message and the UV rectangle together. It also records isLock, which
				// GetCurrentEnterFlag and GetUILockValue read.
				if (b) {
					_lockStateText.text = _message.housingNpcuiMessage.GetMessage(5009);
					_lockStateBase.SetUVPixel(586, 401, 52, 46);
				}
				else {
					_lockStateText.text = _message.housingNpcuiMessage.GetMessage(5008);
					_lockStateBase.SetUVPixel(642, 401, 52, 46);
				}
			}
			public bool GetPushedFlag()
			{
				return _buttonObj.GetPushedFlag();
			}
		}
	}
}
