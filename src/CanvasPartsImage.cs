/*
 * Wraps a RawImage as a canvas part and adds helpers for color, horizontal flipping, texture
 * assignment and UV cropping. The UV helpers take a pixel rectangle, with the origin at the
 * top-left by default, and turn it into the normalized, bottom-left-origin uvRect Unity expects.
 * The nine-patch and number setters cast the RawImage to NinePatchRawImage or NumberRawImage. They
 * only work on parts created with that subclass, since the cast result is used without a check.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
	public class CanvasPartsImage : CanvasPartsBase {
		RawImage rawImage;

		public CanvasPartsImage(UICanvas _canvas, GameObject obj, RawImage rawImage)
		: base(_canvas, obj, ((Graphic)(rawImage)).rectTransform){
			this.rawImage = rawImage;
		}


		public override void update(){
			
		}
		


		public override void setColor(Color _color) {
			((Graphic) rawImage).color = _color;
		}
		

		public override void setAlphaColor(float alpha) {
			// Only the alpha changes; RGB keeps its current value.
			Color c = ((Graphic) rawImage).color;
            c.a = alpha;
			((Graphic) rawImage).color = c;
		}
        

		public Color getColor(){
			return ((Graphic) rawImage).color;
		}


		/// <summary>
		/// X scale becomes exactly 1 or -1, so any earlier horizontal scale factor is lost; y and z
		/// are kept.
		/// </summary>
		public void reverseLeftRight(bool reverseFlag) {
			Vector3 s = GetScale();

			if (false == reverseFlag) {
				s.x = 1;
			} else {
				s.x = -1;
			}

			setScale(s);
		}
		

		public void setUV(float _x, float _y, float _width, float _height){
			rawImage.uvRect = new Rect(_x, _y, _width, _height);
		}

		public void setUVBySpriteInfo(Sprite sprite) {
			// Sprite rects already use a bottom-left origin, so no vertical flip is applied.
			setUVPixel((int)sprite.rect.x, (int)sprite.rect.y, (int)sprite.rect.width, (int)sprite.rect.height, true);
		}

		/*
			引数は画像の左上を起点とする場合の値
		*/
		public void setUVPixel(int _x, int _y, int _width, int _height){
			setUVPixel(_x, _y, _width, _height, false);
		}
		/// <summary>
		/// Example with a 256x256 texture and a top-left rect of x 32, y 0, 64x64: u = 0.125, width
		/// = height = 0.25, and v = (256-64)/256 = 0.75.
		/// </summary>
		public void setUVPixel(int _x, int _y, int _width, int _height, bool verticalUnity){
			// Uses the texture currently assigned, so setImage must come before any pixel-based UV
			// call.
			Texture texture = rawImage.mainTexture;
			int texWidth = texture.width;
			int texHeight = texture.height;
			
			// uvRectで使用するuvの値は画像の左下が起点
			
			float u = (float)_x / (float)texWidth;
			float width = (float)_width / (float)texWidth;

			float v, height;
			
			if(verticalUnity){
				v = (float)_y / (float)texHeight;
				height = (float)_height / (float)texHeight;
			}else{
				// _yは左上起点で考えているのでここで変換をする
				v = (float)(texHeight - (_y + _height)) / (float)texHeight;
				height = (float)_height / (float)texHeight;
				
			}

			setUV(u, v, width, height);
		}

		public int getTextureDataWidth() {
			return rawImage.mainTexture.width;
		}
		
		public int getTextureDataHeight() {
			return rawImage.mainTexture.height;
		}


		public void setImage(Object prefabObj) {
			Texture tex = prefabObj as Texture;
			// The material is prepared from the texture before the texture is assigned.
			UIResource.setGraphicAlphaSplitMaterial(tex, false, rawImage);
			rawImage.texture = tex;
		}


		public void setFullScreen() {
			// Puts the pivot at the canvas centre and sizes the part to the canvas, so with a
			// centred pivot it covers the whole canvas.
			setPosition(canvas.getWidth()/2, canvas.getHeight()/2);
			setSize(canvas.getWidth(), canvas.getHeight());
		}

		// 九つ切り画像のBorder値を補正する
		public void setNinePatchBorder(float l, float t, float r, float b) {
			NinePatchRawImage rawImage = this.rawImage as NinePatchRawImage;
			rawImage.SetBorder(l, t, r, b);
		}

		// 九つ切り画像の中心を表示するかどうかフラグを設定する
		public void setNinePatchFillCenter(bool b) {
			NinePatchRawImage rawImage = this.rawImage as NinePatchRawImage;
			rawImage.SetFillCenter(b);
		}

		public void setNumberBaseUV(Vector2 uv) {
			NumberRawImage rawImage = this.rawImage as NumberRawImage;
			rawImage.SetBaseUV(uv);
		}

		public void setNumberBaseSize(Vector2 size) {
            NumberRawImage rawImage = this.rawImage as NumberRawImage;
			rawImage.SetBaseSize(size);
        }

		public void setNumberValue(int value) {
            NumberRawImage rawImage = this.rawImage as NumberRawImage;
			rawImage.SetValue(value);
        }

		public void setNumberDigit(int digit) {
			NumberRawImage rawImage = this.rawImage as NumberRawImage;
			rawImage.SetDigit(digit);
		}
		
		public void setNumberZeroPadding(bool b) {
			NumberRawImage rawImage = this.rawImage as NumberRawImage;
			rawImage.SetZeroPadding(b);
		}
		public void setNumberAnchor(NumberRawImageAnchor anchor) {
			NumberRawImage rawImage = this.rawImage as NumberRawImage;
			rawImage.SetAnchor(anchor);
		}

		public void setEnabled(bool enabled) {
			// Only the RawImage component is toggled; the GameObject stays active, unlike
			// SetActive.
			rawImage.enabled = enabled;
		}

	}





}
