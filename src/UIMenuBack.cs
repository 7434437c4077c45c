/*
 * Draws a menu background as a nine-patch image and can add a white title text. The constructor
 * creates the image, createObjects registers it as an optional child UI and matches its size to
 * this UI, and the setters pass position, size, UV, border and alpha on to it.
 */
using UnityEngine;

namespace Briletro
{
	public class UIMenuBack : UIBase
	{
		private const int BLOCK_SIZE = 24;
		private const int FRAME_WIDTH = 8;

		private UIWrapImage bgImage;
		private bool enableTitleFlag = false;
		private UIWrapText uiTextTitle;
		public UIMenuBack( UICanvas _canvasManager ) : base( _canvasManager )
		{
			// The image is created here, but it is only registered with this UI in createObjects.
			this.bgImage = new UIWrapImage(this.uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
		}

		/// <summary>
		/// タイトルを有効にする
		/// </summary>
		public void setEnableTitle( bool _flag )
		{
			// The title is added only in createObjects, so enabling it after that point creates
			// text that is never registered. Disabling it destroys the text at once.
			this.enableTitleFlag = _flag;
			if( this.enableTitleFlag )
			{
				this.uiTextTitle = new UIWrapText(this.uiCanvas);
				this.uiTextTitle.setColor(new Color32(255, 255, 255, 255));
			}else{
				if( this.uiTextTitle != null ){
					this.uiTextTitle.setDestroyImmediately();
					this.uiTextTitle = null;
				}
			}
		}

		/// <summary>
		/// イメージを設定
		/// </summary>
		public void setImage(UnityEngine.Object _texture2d )
		{
			this.bgImage.setImage(_texture2d);	
		}

		public void setUVPixel(int getX, int getY, int width, int height)
		{
			this.bgImage.setUVPixel (getX, getY, width, height);
		}

		/// <summary>
		/// 9sliceの余白設定
		/// </summary>
		public void setNinePatchBorder(float l, float t, float r, float b)
		{
			this.bgImage.setNinePatchBorder( l,t,r,b );
		}
		
		/// <summary>
		/// オブジェクトの生成
		/// </summary>
		protected override void createObjects()
		{
			this.addOptionalUIAndInstantiate (this.bgImage);
			// This replaces any border set earlier through setNinePatchBorder with 24 on each
			// side.
			this.bgImage.setNinePatchBorder (BLOCK_SIZE, BLOCK_SIZE, BLOCK_SIZE, BLOCK_SIZE);
			this.setPartsSizesDependingThisUISize();

			if( this.enableTitleFlag )
			{
				this.addOptionalUIAndInstantiate( this.uiTextTitle );
			}
		}
		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			this.bgImage.setPosition(this.x, this.y);
			if(this.enableTitleFlag)
			{
				// For example, with y = 300 and height = 200, firstY is 200, so the title is
				// centred at 220 plus half its own height.
				int firstY = this.y - this.height/2;
				this.uiTextTitle.setPosition( this.x , firstY + 20 + this.uiTextTitle.getHeight()/2);
			}
			
		}

		public void setTitleText(string _titleStr)
		{
			// Calls made while the title is disabled are ignored.
			if(this.enableTitleFlag)
			{
				this.uiTextTitle.setText(_titleStr);
			}
		}

		public override void setSize(int _width, int _height)
		{
			base.setSize(_width, _height);
			this.setPartsSizesDependingThisUISize();
		}
		private void setPartsSizesDependingThisUISize()
		{
			this.bgImage.setSize(this.width, this.height);
		}
		
		public override void setAlphaColor (float alpha)
		{
			this.bgImage.setAlphaColor (alpha);
		}
	}
}
