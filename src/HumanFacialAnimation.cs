/*
 * Drives a character's eye blinks and mouth open/close cycles by writing weights to three morph
 * targets, and can zero the face's expression morphs. Init must run first: it resolves MorphNames
 * into the _morphs array, which the weight accessors and update methods index by MorphType.
 * UpdateEyeBlink and UpdateLipSync are meant to be called each frame with the elapsed time. Blinks
 * follow a Start, Wait, Update, Complete state machine timed by _eyeBlinkTime. Lip sync repeats a
 * fixed curve _lipSyncCount times, so SetLipSyncCount starts or stops it.
 */
namespace Briletro
{
    using UnityEngine;

    public class HumanFacialAnimation
    {
        public static readonly string[] MorphNames = new[]
        {
            "tojiL_e",
            "tojiR_e",
            "toji_m"
        };

        public static readonly string[] FacialNames = new[]
        {
            "warauS",
            "warauB",
            "niyari",
            "okoruS",
            "okoruB",
            "suneru",
            "kanasimu",
            "nakuS",
            "nakuB",
            "odorokuS",
            "odorokuB",
            "tereru",
            "awateru",
            "aseru",
            "tokuige",
            "jitome",
            "niramu",
            "komaru",
            "he"
        };

        public static readonly string[] ResetMorphNames = new[]
        {
            "hidari_e",
            "migi_e",
            "ue_e",
            "sita_e",
            "a_m",
            "i_m",
            "u_m",
            "ii_m"
        };

        private ModelObject       _modelObject;
        private MorphTarget[]     _morphs;
        private EyeBlinkState     _eyeBlinkState;
        private float             _eyeBlinkTime;
        private const float       BlinkDuration  = 0.15f;
        private AnimationCurve           _eyeBlinkCurve;
        private bool                     _eyeBlinkEnabled;
        private bool                     _eyeBlinkLoop;
        private int                      _lipSyncCount;
        private float                    _lipSyncTime;
        private const float              LipSyncDuration = (1.0f / 3);
        private AnimationCurve           _lipSyncCurve;

        /// <summary>
        /// These values index _morphs, so their order must match the order of MorphNames.
        /// </summary>
        public enum MorphType
        {
            LeftEyeClose,
            RightEyeClose,
            MouthClose,
            Max
        }

        public HumanFacialAnimation()
        {
            // Until Init runs, this array is empty, so any weight getter, setter or update that
            // reaches _morphs would index out of range.
            _morphs = new MorphTarget[0];
            _eyeBlinkCurve = new AnimationCurve();
            _eyeBlinkLoop = true;
            // Weights use a 0 to 100 scale: the blink rises to 100 at 1/30 s, eases to 30 at 0.1 s
            // and is back to 0 at BlinkDuration.
            _eyeBlinkCurve.AddKey(0.0f, 0.0f);
            _eyeBlinkCurve.AddKey((1.0f / 3) / 10.0f, 100.0f);
            _eyeBlinkCurve.AddKey((1.0f / 3) * 3.0f / 10.0f, 30.0f);
            _eyeBlinkCurve.AddKey(BlinkDuration, 0.0f);

            _lipSyncCurve = new AnimationCurve();
            _lipSyncCurve.AddKey(0.0f, 100.0f);
            _lipSyncCurve.AddKey((1.0f / 3) * 5.0f / 10.0f, 0.0f);
            _lipSyncCurve.AddKey((1.0f / 3) * 1.0f / 60.0f, 100.0f);
        }

        public void Init(ModelObject modelObject)
        {
            _modelObject = modelObject;
            _morphs      = CharacterCustom.GetMorphTargets(MorphNames, _modelObject);

            // Start is a one-frame state that picks the wait time, so the first blink begins after
            // that random delay.
            _eyeBlinkState = EyeBlinkState.Start;
            _eyeBlinkTime  = 0.0f;
            _lipSyncCount  = 0;
            _lipSyncTime   = 0.0f;
        }

        public void SetEyeBlinkEnabled(bool b)
        {
            _eyeBlinkEnabled = b;
        }

        public bool IsEyeBlinkEnabled()
        {
            return _eyeBlinkEnabled;
        }

        public void SetEyeBlinkLoop(bool b)
        {
            _eyeBlinkLoop = b;
            if (_eyeBlinkLoop == false)
            {
                // A blink already in progress is left to finish; otherwise the state goes straight
                // to Complete, where it idles until looping is turned back on.
                if (_eyeBlinkState != EyeBlinkState.Update)
                {
                    _eyeBlinkState = EyeBlinkState.Complete;
                }
            }
        }

        public float GetLeftEyeClose()
        {
            return _morphs[(int)MorphType.LeftEyeClose].GetWeight();
        }

        public float GetRightEyeClose()
        {
            return _morphs[(int)MorphType.RightEyeClose].GetWeight();
        }

        public void SetMouthClose(float value)
        {
            _morphs[(int)MorphType.MouthClose].SetWeight(value);
        }

        public float GetMouthClose()
        {
            return _morphs[(int)MorphType.MouthClose].GetWeight();
        }

        public void UpdateEyeBlink(float deltaTime)
        {
            if (!IsEyeBlinkEnabled())
            {
                return;
            }

            switch (_eyeBlinkState)
            {
                case EyeBlinkState.Start:
                    // This branch consumes no deltaTime; it only draws a random pause of 1 to 3
                    // seconds.
                    _eyeBlinkTime  = Random.Range(1.0f, 3.0f);
                    _eyeBlinkState = EyeBlinkState.Wait;
                    break;
                case EyeBlinkState.Wait:
                    _eyeBlinkTime -= deltaTime;
                    if (_eyeBlinkTime <= 0.0f)
                    {
                        _eyeBlinkTime  = 0.0f;
                        _eyeBlinkState = EyeBlinkState.Update;
                    }
                    break;
                case EyeBlinkState.Update:
                    _eyeBlinkTime += deltaTime;
                    // Clamping to BlinkDuration makes the last frame evaluate the curve's final
                    // key, so the eyes end fully open; with deltaTime 0.1 the time goes 0.1
                    // (weight 30), then 0.2, clamped to 0.15 (weight 0).
                    if (_eyeBlinkTime >= BlinkDuration)
                    {
                        _eyeBlinkTime  = BlinkDuration;
                        _eyeBlinkState = EyeBlinkState.Complete;
                    }

                    {
                        float value = _eyeBlinkCurve.Evaluate(_eyeBlinkTime);
                        _morphs[(int)MorphType.LeftEyeClose].SetWeight(value);
                        _morphs[(int)MorphType.RightEyeClose].SetWeight(value);
                    }
                    break;
                case EyeBlinkState.Complete:
                    if (_eyeBlinkLoop)
                    {
                        float rand = Random.Range(0.0f, 1.0f);
                        // About one time in five a second blink starts at once, without a new
                        // wait.
                        if (rand < 0.2f)
                        {
                            _eyeBlinkTime  = 0.0f;
                            _eyeBlinkState = EyeBlinkState.Update;
                        }
                        else
                        {
                            _eyeBlinkState = EyeBlinkState.Start;
                        }
                    }
                    break;
            }
        }

        public void UpdateLipSync(float deltaTime)
        {
            // A count of zero or less leaves the mouth weight untouched.
            if (_lipSyncCount <= 0)
            {
                return;
            }

            {
                _lipSyncTime += deltaTime;
                // For example, SetLipSyncCount(2) with deltaTime 0.1 runs 0.1, 0.2, 0.3, then 0.4
                // clamped to 1/3, which ends the first cycle and leaves one to go.
                if (_lipSyncTime >= LipSyncDuration)
                {
                    _lipSyncTime = LipSyncDuration;
                }

                float value = _lipSyncCurve.Evaluate(_lipSyncTime);
                _morphs[(int)MorphType.MouthClose].SetWeight(value);
            }

            if (_lipSyncTime >= LipSyncDuration)
            {
                // Each cycle ends with the weight at 100, and the time is reset so the next cycle
                // starts from the curve's first key.
                _morphs[(int)MorphType.MouthClose].SetWeight(100.0f);
                _lipSyncTime = 0.0f;
                _lipSyncCount--;
            }
        }

        public void SetLipSyncCount(int count)
        {
            _lipSyncCount = count;
        }

        public void ResetFace()
        {
            // Without a face shape nothing is reset, not even the three blink and mouth morphs.
            Shape shape = _modelObject.GetShapeByBodyParts(BodyPartsType.Face);
            if (shape == null)
            {
                return;
            }

            _morphs[(int)MorphType.LeftEyeClose].SetWeight(0.0f);
            _morphs[(int)MorphType.RightEyeClose].SetWeight(0.0f);
            _morphs[(int)MorphType.MouthClose].SetWeight(100.0f);

            for (int i = 0; i < FacialNames.Length; i++)
            {
                // Morph names are built as "blendShape1." plus the name plus a suffix, e.g.
                // "blendShape1." + FacialNames[0] + "_e".
                shape.SetMorphWeight(shape.GetMorphIndex("blendShape1." + FacialNames[i] + "_e"), 0.0f);
                shape.SetMorphWeight(shape.GetMorphIndex("blendShape1." + FacialNames[i] + "_m"), 0.0f);
            }

            for (int i = 0; i < ResetMorphNames.Length; i++)
            {
                shape.SetMorphWeight(shape.GetMorphIndex("blendShape1." + ResetMorphNames[i]), 0.0f);
            }
        }

        private enum EyeBlinkState
        {
            Start,
            Wait,
            Update,
            Complete
        }
    }
}
