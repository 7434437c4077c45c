/*
 * A scroll-list line that shows one image. Setting the image data also sets the line height to the
 * image height so the list can lay the line out.
 */
namespace Briletro {

	public class UIScrollableEachLineImage : UIScrollableEachLineBase
	{
		UIWrapImage uiImage;

		public UIScrollableEachLineImage(UICanvas _uiCanvas, UIScrollableMessageWindowEX _scrollableWindow) : base(_uiCanvas, _scrollableWindow)
		{
			uiImage = new UIWrapImage(uiCanvas);
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate(uiImage);
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			// The base call updates x and y first, and the image is then placed at those values.
			uiImage.setPosition(x, y);
		}

		public void setImageFromImageData(UIImageData _imgData)
		{
			uiImage.setImageFromImageData(_imgData);
			calculateHeight(_imgData.getHeight());
		}
	}

}
