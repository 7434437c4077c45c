/*
 * Shows a used skill's name on a wide banner that holds still and then slides left.
 * StartShowSkillName sets the text and restarts a three-step state machine. updateNormal waits 1.5
 * seconds in Center, then drives animationCount toward 100 in MoveLeft, and stops in Left.
 * LocateObjects turns that count into positions for the banner and the text.
 */
using UnityEngine;

namespace Briletro
{
    public class UIBattleUseSkill : UIBase
    {
        private UIWrapText uiUseSkillDescName;
        private UIWrapImage uiUseSkillDescBack;

        private State _state = State.Center;
        private float centerCount = 0.00f;
        private float animationCount = 0.00f;

        private const int Width = 1536;
        private const int Height = 56;
        private const int ClosePosX = 390;

        public UIBattleUseSkill(UICanvas _uiCanvas) : base(_uiCanvas)
        {
            setSize(Width, Height);
        }

        protected override void createObjects()
        {
            // 帯
            uiUseSkillDescBack = new UIWrapImage(UICanvasManager.getInstance().getCanvas(23), UICanvas.PARTS_TYPE.NINE_PATCH);
            addOptionalUIAndInstantiate(uiUseSkillDescBack);
            uiUseSkillDescBack.setImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
            uiUseSkillDescBack.setUVPixel(240, 312, 272, Height);
            uiUseSkillDescBack.setNinePatchBorder(8.00f, 0.00f, 256.00f, 0.00f);
            uiUseSkillDescBack.setSize(Width, Height);
            uiUseSkillDescBack.setOpenCloseAnimation(UIBase.OPEN_CLOSE_ANIMATION.VIRTICAL_EXPAND);

            // スキル名
            uiUseSkillDescName = new UIWrapText(UICanvasManager.getInstance().getCanvas(23));
            addOptionalUIAndInstantiate(uiUseSkillDescName);
            uiUseSkillDescName.setAnchor(UIAnchor.POSX.CENTER, UIAnchor.POSY.CENTER);
            uiUseSkillDescName.setSize(380, 120);
            uiUseSkillDescName.setFontSize(36);
            uiUseSkillDescName.setOutLine(true);
            uiUseSkillDescName.setOutLineColor(new Color32(0, 0, 0, 255));

            // Lays out the children at the current animationCount, which is 0 for a new instance,
            // so the banner starts in its centred position.
            LocateObjects();
        }

        public override void setPosition(int x, int y)
        {
            base.setPosition(x, y);
            LocateObjects();
        }

        private void LocateObjects()
        {
            float per = animationCount / 100f;

            // At per 0 the banner x is 768, and at per 1 it is 768 - 928 = -160, so it slides 928
            // pixels to the left.
            uiUseSkillDescBack.setPosition(Width / 2 - (int)(928f * per), UIGlobal.uiScreen.getBottomY() - 308);
            // Resets the text size on every layout, which overrides the 380 by 120 set in
            // createObjects.
            uiUseSkillDescName.setSize(502, 8);
            // The text x moves from half the screen width at per 0 to 251 at per 1, which is half
            // of the 502 width. On a 1920-wide screen that is 960 down to 251.
            uiUseSkillDescName.setPosition((UIGlobal.uiScreen.getWidth() / 2) - (int)(UIGlobal.uiScreen.getWidth() / 2 * per) + (int)(251f * per), UIGlobal.uiScreen.getBottomY() - 320);
        }

        protected override void updateNormal()
        {
            switch (_state)
            {
                case State.Center:
                    centerCount += Time.deltaTime;
                    if (centerCount >= 1.5f)
                    {
                        SetState(State.MoveLeft);
                    }
                    break;
                case State.MoveLeft:
                    // At 500 per second the count reaches 100 in 0.2 seconds. It is clamped to
                    // 100, so per never goes past 1.
                    animationCount += Time.deltaTime * 500f;
                    if (animationCount >= 100)
                    {
                        animationCount = 100f;
                        SetState(State.Left);
                    }
                    LocateObjects();
                    break;
                case State.Left:
                    break;
            }

        }

        /// <summary>
        /// アニメーション開始
        /// </summary>
        public void StartShowSkillName(string text)
        {
            uiUseSkillDescName.setText(text);
            centerCount = 0f;
            animationCount = 0f;
            // Resetting both counters lets a new call restart from the centre, even in the middle
            // of a slide or after reaching Left.
            SetState(State.Center);
            LocateObjects();
        }

        private void SetState(State nextState)
        {
            _state = nextState;
        }

        private enum State
        {
            Center,
            MoveLeft,
            Left
        }
    }
}
