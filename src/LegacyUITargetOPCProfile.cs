/*
 * Builds a fixed-size profile panel for another character's data and slides it in from the right:
 * a framed window with a title and seven label/value rows. The constructor does all the work in a
 * fixed order: create the animated root, draw the window pieces, set the title, create the rows,
 * fill them from the data, then place the root on the canvas. Each step finds the objects it
 * writes to already created. After that, callers drive the panel only through Open, Close and
 * IsAnimation, which pass straight to the animated root, and free it with Destroy.
 */
using UnityEngine;

namespace Briletro{
	public class LegacyUITargetOPCProfile : IUIAnimationLoop
	{
		/// <summary>
		/// Full panel size. The root is sized to it, and the outer nine-patch frame in CreateWindow
		/// is drawn at the same 560×560.
		/// </summary>
		public const int Width = 560;
		public const int Height = 560;

		/// <summary>
		/// Row layout for CreateItems: columns at x 140 and 386, and the first row at y -120 with
		/// each next row 70 lower, so the rows land at -120, -190, -260, -330 and -400.
		/// </summary>
		const int LeftXLine = 140;
		const int RightXLine = 386;
		const int BaseYLine = -120;
		const int SpaceY = -70;

		UICanvas _uiCanvas;
		LegacyUIAnimationObjectNew _animationObject;

		CustomText _windowName;
		LegacyUIRawImage _lineImage;

		LegacyUIRawImage _windowImage;
		LegacyUIRawImage _windowCenterImage;
		LegacyUIRawImage _windowTopImage;
		LegacyUIRawImage _windowBottomImage;

		LegacyUITargetOPCProfileItem _nameItem;
		LegacyUITargetOPCProfileItem _idItem;
		LegacyUITargetOPCProfileItem _totalPowerItem;
		LegacyUITargetOPCProfileItem _jobItem;
		LegacyUITargetOPCProfileItem _levelItem;
		LegacyUITargetOPCProfileItem _bondItem;
		LegacyUITargetOPCProfileItem _commentItem;
		
		public LegacyUITargetOPCProfile(UICanvas uiCanvas, LegacyUICreator uiCreator, FieldMessageResource message, TargetOPCData opcData, MasterJobData masterJobData)
		{
			_uiCanvas = uiCanvas;
			// Root of every object in the panel. It starts hidden and only appears through the
			// open animation, and it is handed this object as its loop target.
			_animationObject = new LegacyUIAnimationObjectNew(_uiCanvas.canvasTransform, "CharacterMenu");
			_animationObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			_animationObject.SetAnchor(RectTransformAnchor.TopRight);
			_animationObject.SetActive(false);
			_animationObject.SetLoopObject(this);
			_animationObject.SetSize(Width, Height);

			var t = _animationObject.GetTransform();
			CreateWindow(t, uiCreator);

			// Must follow CreateWindow, which creates the title text object.
			_windowName.text = message.statusMenuMessage.GetMessage(11001);

			CreateItems(t, uiCreator, message);
			// Rows are filled only here, and the panel keeps no reference to the data, so showing
			// other data means building a new panel.
			SetData(opcData, masterJobData, message);

			LocateObject();
		}

		public void Destroy()
		{
			if(_animationObject != null){
				_animationObject.Destroy();
				_animationObject = null;
			}
		}

		public void LocateObject()
		{
			// Both canvas edges are negated before use, and half the root's size is subtracted
			// because the root is centred. With the 560 size, x is rightX − 280. In portrait y is
			// topY − 360; in landscape it is topY + 360 minus the full canvas height.
			float rightX = -_uiCanvas.getCoords().getRightX();
			float topY = -_uiCanvas.getCoords().getTopY();
			if(Hardware.IsLandscape()){
				float CanvasHeight = _uiCanvas.getCoords().getHeight();
				_animationObject.SetPosition(rightX - (_animationObject.GetSize().x * 0.5f),topY + (_animationObject.GetSize().y * 0.5f) + 80 - CanvasHeight);
			}else{
				_animationObject.SetPosition(rightX - (_animationObject.GetSize().x * 0.5f),topY - (_animationObject.GetSize().y * 0.5f) - 80);
			}
		}

		void CreateWindow(RectTransform parent, LegacyUICreator uiCreator)
		{
			var srcObj = UIResource.getResource(UIPreset.GetCommonTexture());

			// The tiled 512×512 fill sits inside the 560×560 frame created below, leaving 24
			// pixels on each side under the frame's border.
			_windowCenterImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Tile, uiCreator);
			_windowCenterImage.SetParent(parent);
			_windowCenterImage.SetImage(srcObj);
			_windowCenterImage.SetUVPixel(624, 152, 64, 64);
			_windowCenterImage.SetSize(512, 512);

			_windowTopImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_windowTopImage.SetParent(parent);
			_windowTopImage.SetImage(srcObj);
			_windowTopImage.SetUVPixel(656, 592, 8, 48);
			_windowTopImage.SetSize(512, 48);
			_windowTopImage.SetPosition(0, 232);

			_windowBottomImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_windowBottomImage.SetParent(parent);
			_windowBottomImage.SetAnchor(RectTransformAnchor.Bottom);
			_windowBottomImage.SetImage(srcObj);
			_windowBottomImage.SetUVPixel(656, 640, 8, 48);
			_windowBottomImage.SetNinePatchBorder(0, 40, 0, 0);
			_windowBottomImage.SetSize(512, 48);
			// Anchored to the bottom edge, so y = 24 + 48/2 puts the strip's centre 48 above the
			// bottom, inside the frame.
			_windowBottomImage.SetPosition(0, 24 + (_windowBottomImage.GetSize().y / 2));

			_windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_windowImage.SetParent(parent);
			_windowImage.SetImage(srcObj);
			_windowImage.SetUVPixel(512, 512, 88, 88);
			_windowImage.SetNinePatchBorder(40, 40, 40, 40);
			_windowImage.SetSize(560, 560);

			_windowName = uiCreator.CreateText();
			_windowName.transform.SetParent(parent, false);
			_windowName.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_windowName.alignment = TextAnchor.MiddleCenter;
			_windowName.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_windowName.SetFontSize(22);
			// The title sits at y 245, above the divider line at 228 and over the top strip at
			// 232.
			_windowName.rectTransform.anchoredPosition = new Vector2(0,245);

			_lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_lineImage.SetParent(parent);
			_lineImage.SetImage(srcObj);
			_lineImage.SetUVPixel(512, 496, 24, 8);
			_lineImage.SetNinePatchBorder(8, 0, 8, 0);
			_lineImage.SetSize(448, 8);
			_lineImage.SetPosition(0, 228);
        }

		void CreateItems(RectTransform parent, LegacyUICreator uiCreator, FieldMessageResource message)
		{
			var itemNum = 0;
			_nameItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_nameItem.SetTitle(message.statusMenuMessage.GetMessage(11101));
			// itemNum is the row index. Only rows 0 and 2 also hold a right-column item (ID and
			// level).
			_nameItem.SetPosition(LeftXLine, BaseYLine + (SpaceY * itemNum));
			_nameItem.SetValueAlignment(TextAnchor.MiddleCenter);

			_idItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_idItem.SetTitle(message.statusMenuMessage.GetMessage(11102));
			_idItem.SetPosition(RightXLine, BaseYLine + (SpaceY * itemNum));
			_idItem.SetValueAlignment(TextAnchor.MiddleCenter);

			itemNum++;
			_totalPowerItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_totalPowerItem.SetTitle(message.statusMenuMessage.GetMessage(11103));
			_totalPowerItem.SetPosition(LeftXLine, BaseYLine + (SpaceY * itemNum));

			itemNum++;
			_jobItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_jobItem.SetTitle(message.statusMenuMessage.GetMessage(11105));
			_jobItem.SetPosition(LeftXLine, BaseYLine + (SpaceY * itemNum));
			_jobItem.SetValueAlignment(TextAnchor.MiddleCenter);

			_levelItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_levelItem.SetTitle(message.statusMenuMessage.GetMessage(11106));
			_levelItem.SetPosition(RightXLine, BaseYLine + (SpaceY * itemNum));

			itemNum++;
			_bondItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_bondItem.SetTitle(message.statusMenuMessage.GetMessage(11107));
			_bondItem.SetPosition(LeftXLine, BaseYLine + (SpaceY * itemNum));
			_bondItem.SetValueAlignment(TextAnchor.MiddleCenter);

			itemNum++;
			_commentItem = new LegacyUITargetOPCProfileItem(parent, uiCreator);
			_commentItem.SetTitle(message.statusMenuMessage.GetMessage(11108));
			_commentItem.SetPosition(LeftXLine, BaseYLine + (SpaceY * itemNum));
			// Turns the last row into the wider, taller comment layout with left-aligned text.
			_commentItem.SetCommentMode();
		}

		void SetData(TargetOPCData data, MasterJobData masterJobData, FieldMessageResource message)
		{
			_nameItem.SetValue(data.name);
			// A zero ID, zero total power, an unknown job ID and a level of zero or less all show
			// the same message 908 instead of a value. Name, bond and mood are shown as given.
			if(data.id != 0){
				_idItem.SetValue(data.id.ToString());
			}else{
				_idItem.SetValue(message.fieldMessage.GetMessage(908));
			}
			if(data.totalPower != 0){
				_totalPowerItem.SetValue(TextUtil.GetNumberTextWithComma(data.totalPower));
			}else{
				_totalPowerItem.SetValue(message.fieldMessage.GetMessage(908));
			}
			JobData job = masterJobData.GetById(data.jobId);
			if(job != null){
				_jobItem.SetValue(job.jobName);
			}else{
				_jobItem.SetValue(message.fieldMessage.GetMessage(908));
			}
			if(data.level > 0){
				_levelItem.SetValue(data.level.ToString());
			}else{
				_levelItem.SetValue(message.fieldMessage.GetMessage(908));
			}
			_bondItem.SetValue(data.bondName);
			_commentItem.SetValue(data.mood);
		}

		public bool IsAnimation()
		{
			return _animationObject.IsAnimation();
		}

		public void Open()
		{
			_animationObject.StartOpenAnimation();
		}

		public void Close()
		{
			_animationObject.StartCloseAnimation();
		}

		public void UpdateLoopAnimation(float t)
		{
		}
	}
}
