/*
 * Shows a battle-start logo that fades in at the screen centre and then spreads out sideways.
 * createObjects cuts the logo strip into four 104-pixel pieces for Japanese, or one 416-pixel
 * piece otherwise, and pairs each piece with a time-based mover. afterInstantiateOrResume then
 * places every piece at the centre and gives it its own horizontal target.
 */
using UnityEngine;

namespace Briletro
{
    public class UIBattleStartEffect : UIBase
    {
        private const float TEXT_ANIMATION_TIME = 0.5f;

        private UIWrapImage[] uiImageText;
        private UIOptFuncMovableTimeBase[] optFuncMovable;

        private SaveData saveData;

        public UIBattleStartEffect(UICanvas _canvas, SaveData saveData)
            : base(_canvas)
        {
            this.saveData = saveData;
            setOpeningCloseingUpdateFlag(true, false);
        }

        protected override void afterInstantiateOrResume(bool instantiate)
        {
            base.afterInstantiateOrResume(instantiate);

            int _centerX = UIGlobal.uiScreen.getCenterX();
            int _centerY = UIGlobal.uiScreen.getCenterY();
            // Expects createObjects to have filled both arrays with the same length, so that index
            // i of each array refers to the same piece.
            for (int i = 0; i < uiImageText.Length; i++)
            {
                float _offset = 0;
                float _maxPosXOffset = 0;
                // Targets spread evenly from -200 to +200 pixels around the centre. With four
                // pieces the step is 2/3, giving -200, -66.67, 66.67 and 200, which truncate to
                // -200, -66, 66 and 200. A single piece skips this and stays at the centre.
                if (uiImageText.Length >= 2)
                {
                    _offset = 2.0f / (uiImageText.Length - 1);
                    _maxPosXOffset = -1.0f + _offset * i;
                    _maxPosXOffset *= 200;
                }
                int _posX = _centerX + (int)_maxPosXOffset;

                //文字の初期座標と最終座標
                uiImageText[i].setPosition(_centerX, _centerY);
                optFuncMovable[i].setDestinationPosition(_posX, _centerY);
                // Speed is the distance divided by 20, so the outer pieces get 10 and the inner
                // ones about 3.33; a lone piece gets 0.
                optFuncMovable[i].setMoveSpeedTimeBase(MathHelper.Abs(_maxPosXOffset) / 20f);
                optFuncMovable[i].setBrakeFlag(true);
            }
        }

        protected override void createObjects()
        {
            int _length = 4;
            int _width = 104;
            if (saveData.language != Language.Japanese)
            {
                _width *= _length;
                _length = 1;
            }

            uiImageText = new UIWrapImage[_length];
            optFuncMovable = new UIOptFuncMovableTimeBase[_length];
            for (int i = uiImageText.Length - 1; i >= 0; i--)
            {
                //文字の移動
                UIWrapImage _uiImageText = new UIWrapImage(uiCanvas);
                addOptionalUIAndInstantiate(_uiImageText);
                _uiImageText.setImage(UIResource.getResource(UIResource.NUM.LOGO_BISHAMON));
                // Piece i samples the texture from x = 512 + width * i, so the Japanese pieces
                // read from 512, 616, 720 and 824, covering the same 416 pixels as the single wide
                // piece.
                _uiImageText.setUVPixel(512 + _width * i, 0, _width, 104);
                _uiImageText.setSize(_width, 104);
                _uiImageText.setOpenCloseAnimation(OPEN_CLOSE_ANIMATION.FADE);
                _uiImageText.setOpenCloseAnimationtime(TEXT_ANIMATION_TIME);
                uiImageText[i] = _uiImageText;

                optFuncMovable[i] = new UIOptFuncMovableTimeBase(_uiImageText);
                _uiImageText.addOptionalfunction(optFuncMovable[i]);
            }
        }
    }
}
