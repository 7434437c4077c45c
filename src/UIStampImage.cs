/*
 * A chat line that shows a stamp image loaded asynchronously. setImageByStampID looks up the
 * stamp's file name, starts loading "ui/" plus that name through ResourceManager, and hides the
 * image. updateNormal polls until the resource reports ready, applies the image, resizes the line,
 * and sets isLoadImage so this happens once. afterInstantiateOrResume shows the image only after
 * the load has completed. destroyObjects releases the loaded resource.
 */
namespace Briletro {

	public class UIStampImage : UIScrollableEachLineBase
	{
		static readonly int	STAMP_HEIGHT = 150;

		UIWrapImage uiImageStamp;

		private bool myMessageFlag;
		private bool isLoadImage;
		private IResource stampResource;
		private string reqAssetFileName;

		public UIStampImage(UICanvas _uiCanvas, UIScrollableMessageWindowEX _scrollableWindow) : base(_uiCanvas, _scrollableWindow)
		{
			// The line opens with a zoom-pop animation and closes with no animation.
			setOpenCloseAnimation(OPEN_CLOSE_ANIMATION.ZOOM_POP, OPEN_CLOSE_ANIMATION.NONE);
			uiImageStamp = new UIWrapImage(uiCanvas);
			uiImageStamp.setIndependentResumeFlag(true);
			// STAMP_HEIGHT is a provisional line height, replaced by the real image height once it
			// loads.
			calculateHeight(STAMP_HEIGHT);
		}
		
		protected override void afterInstantiateOrResume(bool instantiate)
		{
			base.afterInstantiateOrResume(instantiate);
			if (isLoadImage)
			{
				uiImageStamp.resume();
			}
			else
			{
				uiImageStamp.setSuspendImmediately();
			}
		}

		public void setImageByStampID(int _stampID)
		{
			StampData stampData = GlobalData.masterStampData.GetById(_stampID);
			uiImageStamp.setSuspendImmediately();
			this.reqAssetFileName = stampData.fileName;
			{
				stampResource  = ResourceManager.Load("ui/" + this.reqAssetFileName);
				locateObjects();
				// Clearing isLoadImage lets updateNormal pick up the newly requested resource.
				isLoadImage = false;
			}
		}

		public void setImage(UIImageData imageData)
		{
			uiImageStamp.setImageFromImageData(imageData);
			calculateHeight(imageData.getHeight());
		}

		public void setDate(string _dateStr) {
		}

		protected override void createObjects() {
			addOptionalUIAndInstantiate(uiImageStamp);
		}

		protected override void destroyObjects()
		{
			ResourceManager.UnloadImmidiate(stampResource);
			stampResource = null;
		}

		public override void setPosition(int _x, int _y) {
			base.setPosition(_x, _y);
			locateObjects();
		}

		void locateObjects() {
			int px;
			if (myMessageFlag) {
				// Centre placement against the chosen edge: with a left edge of 40 and a width of
				// 150, the centre is 115.
				px = getRightX() - uiImageStamp.getWidth() / 2;
			} else {
				px = getLeftX() + uiImageStamp.getWidth() / 2;
			}
			uiImageStamp.setPosition(px, y);
		}

		protected override void updateNormal()
		{
			if (!isLoadImage && stampResource != null && stampResource.IsReady())
			{
				UIImageData imgData = new UIImageData(stampResource.GetResource());
				// The image is resumed only if this line is not suspended; otherwise
				// afterInstantiateOrResume shows it on a later resume, because isLoadImage is set
				// below.
				if (!getSuspendFlag())
				{
					uiImageStamp.resume();
				}
				setImage(imgData);
				isLoadImage = true;
			}
		}

		public void setMyMessageFlag(bool _flag)
		{
			this.myMessageFlag = _flag;
			locateObjects();
		}
	}

}
