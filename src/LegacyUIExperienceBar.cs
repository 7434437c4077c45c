/*
 * Draws an experience bar as a fixed frame with two resizable bar layers on top, plus two number
 * labels and a level-up flash, all under one root object. Values are percentages of one level, so
 * the bar width uses value % 100 and a target above 100 means levels are crossed. The upper layer
 * shows the current value and the lower layer shows the target. After SetTargetValue and
 * StartAnimation, the owner calls UpdateAnimation every frame. Each call raises the current value
 * by AddValue until it reaches the target, flashes at each level boundary, and then settles on
 * target % 100.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
    // 経験値バー
    public class LegacyUIExperienceBar
    {
        /// <summary>
        /// Only Animation, Stop and AnimationComplete are ever assigned. Null is the default until
        /// StartAnimation, and only Animation lets UpdateAnimation advance the value.
        /// </summary>
        private enum StateId
        {
            Null=0,
            Load,
            Animation,
            Stop,
            AnimationComplete,
            Max,
        }

        /// <summary>
        /// Start value of the level-up fade counter, and also the divisor that turns the counter
        /// into an alpha from 1 to 0.
        /// </summary>
        private const float levelUpAnimation = 50f;

        private StateId _state;

        private GameObject _gameObject;
        private RectTransform _rectTransform;
        private LegacyUIRawImage _barFrame;
        private LegacyUIRawImage _underLayerBar;
        private LegacyUIRawImage _upperLayerBar;

                               // 目標の値
        private int _tartgetValue;
        /// <summary>
        /// _nowValue changes only through SetNowValue with a positive value or through ResetValue.
        /// SetNowValue(0) hides the upper bar but leaves the stored value as it was.
        /// </summary>
        private int _nowValue;   // 現在の値

        private int _barWidth;
        private int _barHeight;
        /// <summary>
        /// Lower limit for any visible bar width, taken from the last nine-patch right border: 24 *
        /// 1.5 = 36.
        /// </summary>
        private float _barMinWidth;

        private CustomText _text;
        private CustomText _addExpText;
        private LegacyUIRawImage _levelUpEffect;

        /// <summary>
        /// Remaining fade time. A value above 0 means the level-up image is still fading out.
        /// </summary>
        private float _levelUpEffectAnimation;

        /// <summary>
        /// Step added per UpdateAnimation call. The level-up test depends on this step being the
        /// same size as the window it checks (now % 100 &lt; AddValue).
        /// </summary>
        private int AddValue = 10;

        /// <summary>
        /// SetBarSize runs before SetNowValue because the bar widths are computed from _barWidth,
        /// which is 0 until it is set. The nine-patch calls also set _barMinWidth before any bar is
        /// sized.
        /// </summary>
        public LegacyUIExperienceBar(RectTransform parent,LegacyUICreator uiCreator)
        {
            _gameObject = new GameObject("ExpBar");
            _rectTransform = _gameObject.AddComponent<RectTransform>();
            _gameObject.transform.SetParent(parent, false);
            _rectTransform.SetAnchor(RectTransformAnchor.MIDDLE_LEFT);

            var resource = UIResource.getResource(UIResource.NUM.LOGO_BISHAMON);

            _barFrame = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _barFrame.SetParent(_rectTransform);
            _barFrame.SetImage(resource);

            _underLayerBar = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _underLayerBar.SetParent(_rectTransform);
            _underLayerBar.SetImage(resource);

            _upperLayerBar = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
            _upperLayerBar.SetParent(_rectTransform);
            _upperLayerBar.SetImage(resource);

            _levelUpEffect = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
            _levelUpEffect.SetParent(_rectTransform);
            _levelUpEffect.SetSize(512f, 56f);
            _levelUpEffect.SetImage(UIResource.getResource(UIResource.NUM.IMG_011_LOCALIZE));
            _levelUpEffect.SetActive(false);

            _text = uiCreator.CreateText();
            // 文字　中央寄せ
            _text.alignment = TextAnchor.MiddleCenter;
            _text.transform.SetParent(_rectTransform, false);
            _text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
            _text.SetFontSize(22);
            _text.rectTransform.sizeDelta = new Vector2(66f, 22f);

            _addExpText = uiCreator.CreateText();
            // 文字　右寄せ
            _addExpText.alignment = TextAnchor.MiddleRight;
            _addExpText.transform.SetParent(_rectTransform, false);
            _addExpText.SetFontSize(22);
            _addExpText.rectTransform.sizeDelta = new Vector2(66f, 22f);
            // 青色にする
            _addExpText.color = new Color(0.3529412f, 0.61960787f, 1f);

            // バーの大きさ
            SetBarSize(383f, 32f);
            // 枠の大きさ
            SetFrameSize(456, 32);

            // 上レイヤーUV
            UpperUVPixel(608, 792, 56, 32);
            // 上レイヤー9スライス
            UpperNinePatchBorder(24, 0, 24, 0);

            // 下レイヤーUV
            UnderUVPixel(664, 792, 56, 32);
            // 下レイヤー9スライス
            UnderNinePatchBorder(24, 0, 24, 0);

            // 枠UV
            FrameUVPixel(480, 792, 128, 32);
            // 枠9スライス
            FrameNinePatchBorder(96, 0, 24, 0);

            // Effect
            EffectUVPixel(0, 0 + 416, 512, 56);

            // Hides the upper bar, since the value is not positive.
            SetNowValue(0);

            // オブジェクトの位置調整
            LocateObject();
        }

        public void SetAnchor(RectTransformAnchor anchor)
        {
            _rectTransform.SetAnchor(anchor);
        }

        // 上背景UV
        private void UpperUVPixel(int x, int y, int width, int height)
        {
            _upperLayerBar.SetUVPixel(x, y, width, height);
        }

        // 枠背景UV
        private void FrameUVPixel(int x, int y, int width, int height)
        {
            _barFrame.SetUVPixel(x, y, width, height);
        }

        // 下背景UV
        private void UnderUVPixel(int x, int y, int width, int height)
        {
            _underLayerBar.SetUVPixel(x, y, width, height);
        }

        // Effect背景UV
        private void EffectUVPixel(int x, int y, int width, int height)
        {
            _levelUpEffect.SetUVPixel(x, y, width, height);
        }


        // 上レイヤーの９っパッチ設定
        public void UpperNinePatchBorder(float l, float t, float r, float b)
        {
            _upperLayerBar.SetNinePatchBorder(l, t, r, b);
            // バーの最小サイズ
            _barMinWidth = (int)(r * 1.5f);
        }

        // 下レイヤーの９っパッチ設定
        public void UnderNinePatchBorder(float l, float t, float r, float b)
        {
            // Both the upper and lower border setters write _barMinWidth, so whichever runs last
            // decides the minimum.
            _underLayerBar.SetNinePatchBorder(l, t, r, b);
            // バーの最小サイズ
            _barMinWidth = (int)(r * 1.5f);
        }

        // 枠の9っパッチ設定
        public void FrameNinePatchBorder(float l, float t, float r, float b)
        {
            _barFrame.SetNinePatchBorder(l, t, r, b);
        }

        public void SetPosition(float x,float y)
        {
            _rectTransform.anchoredPosition = new Vector3(x,y);
        }

        // オブジェクトの位置調整
        private void LocateObject()
        {
            // 背景
            _underLayerBar.SetPosition(-155f, 0);
            // The left-middle pivot keeps the left edge fixed at x = -155, so SetSize only
            // stretches the bar to the right.
            _underLayerBar.GetRectTransform().pivot = new Vector2(0f, 0.5f);
            _upperLayerBar.SetPosition(-155f, 0);
            _upperLayerBar.GetRectTransform().pivot = new Vector2(0f, 0.5f);

            // Exp　数値表示
            _text.rectTransform.anchoredPosition = new Vector3(121, 37);
            _addExpText.rectTransform.anchoredPosition = new Vector3(187, 37);

        }
        // バーの大きさ変更
        public void SetBarSize(float Width, float Height)
        {
            // Stored as ints for the width arithmetic in SetNowValue and SetTargetValue, so any
            // fraction is dropped.
            _barHeight = (int)Height;
            _barWidth = (int)Width;

            _underLayerBar.SetSize(Width,Height);
            _upperLayerBar.SetSize(Width,Height);
        }

        // 枠の大きさ変更
        public void SetFrameSize(float Width, float Height)
        {
            _barFrame.SetSize(Width, Height);
        }

        public void SetActive(bool enable)
        {
            _gameObject.SetActive(enable);
        }

        public void SetDestroy()
        {
            // Destroying the root also removes every child created in the constructor, so the
            // object must not be used after this call.
            UnityEngine.Object.DestroyImmediate(_gameObject);
        }

        // バーの値をリセット
        public void ResetValue()
        {
            // Clears both values and hides both bar layers.
            _nowValue = 0;
            _tartgetValue = 0;
            _underLayerBar.SetActive(false);
            _upperLayerBar.SetActive(false);
            SetPercentText(0);
        }

        // バーセット　現在のEXP
        public void SetNowValue(int value)
        {
            if (0 < value)
            {
                // Example with _barWidth 383: a value of 50 gives 191. A value of 205 gives 3,
                // which is raised to 36. A value of exactly 100 gives 0, which is also raised to
                // 36.
                int bar = _barWidth * (value % 100) / 100;
                if (bar < _barMinWidth)
                {
                    bar = (int)_barMinWidth;
                }

                _upperLayerBar.SetSize(bar, _barHeight);
                _nowValue = value;
                _upperLayerBar.SetActive(true);

            }
            else
            {
                _upperLayerBar.SetActive(false);
            }

            // The label value is only wrapped above 100, so 100 itself stays 100 while 205 becomes
            // 5.
            int dispValue = value;

            // 100より大きかったら切り捨て表示
            if (100 < dispValue)
            {
                dispValue %= 100;
            }
            SetPercentText(dispValue);
        }

        // テキストセット
        public void SetPercentText(int dispValue)
        {
        }

        public void SetExpText(int nowValue,int targetValue)
        {
            _text.text = nowValue.ToString();
            // A zero or negative gain clears the "+N" label instead of showing "+0".
            if (0 < targetValue)
            {
                _addExpText.text = "+" + targetValue.ToString();
            }
            else
            {
                _addExpText.text = string.Empty;
            }
        }

        // バーセット 目標のEXP
        public void SetTargetValue(int target)
        {
            if (0 < target)
            {
                // Example with width 383: a target of 150 gives 191. A target of 1 gives 3, which
                // is clamped to 36.
                int bar = _barWidth * (target % 100) / 100;

                // Exact multiples of 100, such as 200, give 0 here and are shown as a full bar
                // instead.
                if (bar == 0)
                {
                    bar = _barWidth;
                }

                if (bar < _barMinWidth)
                {
                    bar = (int)_barMinWidth;
                }

                _underLayerBar.SetSize(bar, _barHeight);

                _tartgetValue = target;
                _underLayerBar.SetActive(true);
                // The upper bar is shown only if the target stays inside the current level and
                // there is already progress. It is hidden when the target goes past one level.
                if (target < 100 && 0 < _nowValue)
                {
                    _upperLayerBar.SetActive(true);
                }
                if (100 < target)
                {
                    _upperLayerBar.SetActive(false);
                }
            }
            else
            {
                _underLayerBar.SetActive(false);
            }

            // テキスト表示　簡易
            SetPercentText(target % 100);
        }

        // 下バーを目標値に固定
        private void SetRoopTargetSizeMax()
        {
            // While more than the final partial level remains, the lower bar is kept full. For
            // example, with target 250 and now 100, 150 > 50 gives a full bar. With now 210, 40 <=
            // 50, so the bar shrinks to the target width of 191.
            if ((_tartgetValue - _nowValue) > _tartgetValue % 100)
            {
                _underLayerBar.SetSize(_barWidth, _barHeight);
                _underLayerBar.SetActive(true);
            }
            else
            {
                SetTargetValue(_tartgetValue);
            }
        }

        // アニメーション　スタート
        public void StartAnimation()
        {
            // Both layers are forced on because ResetValue or the target setter may have hidden
            // them.
            _state = StateId.Animation;
            _underLayerBar.SetActive(true);
            _upperLayerBar.SetActive(true);
        }

        public void SetStopAnimetion(bool enable)
        {
            if (enable)
            {
                // Stop freezes the value steps, but UpdateAnimation still runs the level-up fade.
                _state = StateId.Stop;
            }
            else
            {
                _state = StateId.Animation;
            }
        }

        public bool isAnimation()
        {
            // Returns false while stopped or complete, even if the value has not yet reached the
            // target.
            if (StateId.Animation == _state)
            {
                return true;
            }
            return false;
        }

        // アニメーション　一瞬で終わらせる
        public void SetSkipAnimation()
        {
            if (StateId.Animation == _state)
            {
                // Jumps straight to target % 100 without playing any level-up flash, and hides the
                // lower bar as completion does.
                if (_nowValue < _tartgetValue)
                {
                    SetNowValue(_tartgetValue % 100);
                    _underLayerBar.SetActive(false);
                    _state = StateId.AnimationComplete;
                }
            }
        }


        public void UpdateAnimation()
        {
            if (StateId.Animation == _state)
            {
                if (_nowValue < _tartgetValue)
                {
                    // This must run before SetNowValue. For targets above 100, SetTargetValue
                    // hides the upper bar, and the positive SetNowValue that follows shows it
                    // again.
                    SetRoopTargetSizeMax();
                    SetNowValue(_nowValue + AddValue);

                    // レベルアップエフェクトスタート
                    if(_nowValue % 100 < AddValue && _nowValue - _nowValue % 100 <= _tartgetValue)
                    {
                        // A step that lands within AddValue past a multiple of 100 has just
                        // crossed a level. For example, 95 becomes 105, 105 % 100 = 5 < 10, and
                        // 100 <= target, so the flash plays.
                        StartLevelUpEffect();
                    }
                }
                else
                {
                    // On completion the lower bar is hidden through SetTargetValue(0), and the
                    // upper bar shows what is left over in the last level.
                    _state = StateId.AnimationComplete;
                    SetTargetValue(0);
                    SetNowValue(_tartgetValue % 100);
                }
            }

            // レベルアップアニメーション
            UpdateLevelUpAnimation();
        }

        // レベルアップアニメーションスタート
        public void StartLevelUpEffect()
        {
            // Restarting while a fade is still running resets it to full opacity.
            _levelUpEffectAnimation = levelUpAnimation;
            SoundManager.PlaySE(1006);
            _levelUpEffect.SetActive(true);
        }

        // レベルアップアニメーション
        public void UpdateLevelUpAnimation()
        {
            if (0f < _levelUpEffectAnimation)
            {
                // Starting at 50 and dropping 52 per second, the fade lasts about 0.96 s and does
                // not depend on frame rate.
                _levelUpEffectAnimation -= (float)Time.deltaTime * 52f;
                if (0f >= _levelUpEffectAnimation)
                {
                    _levelUpEffectAnimation = 0;
                    _levelUpEffect.SetActive(false);
                }
                // Alpha is the counter divided by levelUpAnimation: 1 at the start and 0 when the
                // image is hidden.
                _levelUpEffect.SetAlphaColor(_levelUpEffectAnimation / levelUpAnimation);
            }
        }
    }
}
