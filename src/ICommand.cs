/*
 * A frame-driven system for timed actions: a command is started with Start, Update is then called
 * on it once per frame, and it clears its IsRun flag through Stop when done. DurationCommand turns
 * elapsed time into an eased progress value and passes it to OnUpdate, where the move, rotate and
 * scale subclasses write to a Transform. GroupCommand runs children side by side, SequenceCommand
 * runs them one after another, and the repeat commands restart one DurationCommand, carrying
 * leftover time into the next pass. TimerCommand calls a callback at an interval and never stops
 * itself.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Briletro
{
    public class DurationCommand : ICommand
    {
        private float _duration;
        private float _elapsed;
        private bool _reverseTime;

        public EasingFunction Ease = EaseHelper.Linear;
        /// <summary>
        /// This value multiplies each frame's Time.deltaTime: with 2, a 1-second command finishes
        /// in 0.5 seconds. With 0 or a negative value, a positive duration is never reached, so the
        /// command never stops by itself.
        /// </summary>
        private float _speed = 1.0f;
        public DurationCommand(float duration)
        {
            _duration = duration;
        }

        public void SetDuration(float duration)
        {
            _duration = duration;
        }
        public float GetDuration()
        {
            return _duration;
        }
        public void SetElapsedTime(float time)
        {
            _elapsed = time;
        }
        public float GetElapsedTime()
        {
            return _elapsed;
        }
        public void SetSpeed(float speed)
        {
            _speed = speed;
        }
        public float GetSpeed()
        {
            return _speed;
        }

        public void SetReverseTime(bool b)
        {
            _reverseTime = b;
        }
        public bool IsReverseTime()
        {
            return _reverseTime;
        }
        /// <summary>
        /// Start resets elapsed to 0, so a caller that wants an offset, as RepeatCommand does, must
        /// call SetElapsedTime after Start.
        /// </summary>
        public override void Start()
        {
            base.Start();
            _elapsed = 0;
        }
        public override void Update()
        {
            _elapsed += Time.deltaTime * _speed;
            // A duration of 0 or less skips the division and uses t = 1, so the end state is
            // applied and the command stops on its first Update.
            float t = 1;
            if (_duration > 0)
            {
                // Example: duration 2 and elapsed 0.5 give t = 0.25, or 0.75 when reversed.
                // Elapsed itself is not clamped, so time past the end stays in it for the repeat
                // commands to reuse.
                t = Mathf.Clamp(_elapsed / _duration, 0f, 1f);
            }
            if (_reverseTime)
            {
                t = 1f - t;
            }
            // Ease gets the progress after clamping and after any reversal, and OnUpdate receives
            // Ease's result.
            OnUpdate(Ease(t));
            // The stop check comes after OnUpdate, so the last frame still applies the clamped end
            // value before IsRun turns false.
            if (_elapsed >= _duration)
            {
                Stop();
            }
        }
        protected virtual void OnUpdate(float t)
        {

        }

    }

    public class GroupCommand : ICommand
    {
        private ICommand[] _commands;
        public GroupCommand(ICommand[] commands)
        {
            _commands = commands;
        }

        public override void Start()
        {
            base.Start();
            foreach (ICommand command in _commands)
            {
                command.Start();
            }
        }

        public override void Update()
        {
            // Every child is updated each frame, even one that has already stopped, and a stopped
            // DurationCommand then re-applies its clamped end value. The group stops once no child
            // reports running after this pass. With an empty array, that happens on the first
            // Update.
            bool allStopped = true;
            foreach (ICommand command in _commands)
            {
                command.Update();
                if (command.IsRun())
                {
                    allStopped = false;
                }
            }
            if (allStopped)
            {
                Stop();
            }
        }
    }

    public class ICommand
    {

        private bool _run;
        private int _tag;

        public ICommand()
        {
        }

        public bool IsRun()
        {
            return _run;
        }

        public void SetTag(int tag)
        {
            _tag = tag;
        }

        public int GetTag()
        {
            return _tag;
        }


        public virtual void Start()
        {
            _run = true;
        }

        public virtual void Stop()
        {
            _run = false;
        }

        public virtual void Update()
        {

        }
    }

    public class MoveByCommand : DurationCommand
    {
        private Vector3 _startPosition;
        private Vector3 _deltaPosition;
        private Transform _transform;
        public MoveByCommand(float duration, Vector3 deltaPosition, Transform transform) : base(duration)
        {
            _deltaPosition = deltaPosition;
            _transform = transform;
        }

        public override void Start()
        {
            base.Start();
            // The start position is read in Start, not in the constructor, so each restart moves
            // from wherever the Transform is at that moment. Repeated three times by
            // RepeatCommand, a delta of (1,0,0) ends 3 units from the first start.
            _startPosition = _transform.localPosition;
        }
        protected override void OnUpdate(float t)
        {
            _transform.localPosition = _startPosition + _deltaPosition * t;
        }
    }

    public class MoveToCommand : DurationCommand
    {
        private Vector3 _startPosition;
        private Vector3 _endPosition;
        private Transform _transform;
        public MoveToCommand(float duration, Vector3 endPosition, Transform transform) : base(duration)
        {
            _endPosition = endPosition;
            _transform = transform;
        }

        public override void Start()
        {
            base.Start();
            // The start is captured on every Start, so a repeat after the first pass begins at the
            // end position and leaves the Transform there.
            _startPosition = _transform.localPosition;
        }
        protected override void OnUpdate(float t)
        {
            _transform.localPosition = _startPosition + (_endPosition - _startPosition) * t;
        }
    }



    public class RepeatCommand : ICommand
    {
        private DurationCommand _command;
        private int _count;
        private int _total;
        public RepeatCommand(DurationCommand command, int count)
        {
            _command = command;
            _count = count;
        }
        public override void Start()
        {
            base.Start();
            _total = 0;
            _command.Start();
        }
        public override void Update()
        {
            _command.Update();
            if (_command.IsRun() == false)
            {
                float elapsed = _command.GetElapsedTime();
                float duration = _command.GetDuration();

                // This loop counts how many whole durations the elapsed time covers and keeps the
                // remainder. For example, duration 1 and elapsed 2.3 after a long frame add 2 to
                // _total and leave 0.3. With a duration of 0 or less, the subtraction would never
                // lower elapsed, so the loop counts one pass and breaks.
                while (elapsed >= duration)
                {
                    elapsed -= duration;
                    _total++;
                    if (duration <= 0)
                    {
                        break;
                    }
                }
                // The child is started in Start and only checked after it stops, so at least one
                // pass always runs, even for a count of 0 or 1.
                if (_total < _count)
                {
                    _command.Start();
                    _command.SetElapsedTime(elapsed);
                }
                else
                {
                    Stop();
                }
            }
        }
    }

    public class RepeatForeverCommand : ICommand
    {

        private DurationCommand _command;
        public RepeatForeverCommand(DurationCommand command)
        {
            _command = command;
        }
        public override void Start()
        {
            base.Start();
            _command.Start();
        }
        public override void Update()
        {
            _command.Update();
            if (_command.IsRun() == false)
            {
                float elapsed = _command.GetElapsedTime();
                float duration = _command.GetDuration();

                // A duration of zero or less restarts the step once a frame.
                while (elapsed >= duration)
                {
                    elapsed -= duration;
                    if (duration <= 0)
                    {
                        break;
                    }
                }
                // RepeatForeverCommand never calls Stop on itself, so only an outside Stop ends
                // it. The leftover time is carried forward as in RepeatCommand.
                _command.Start();
                _command.SetElapsedTime(elapsed);
            }
        }
    }

    public class RotateByCommand : DurationCommand
    {
        private Vector3 _startRotation;
        private Vector3 _deltaRotation;
        private Transform _transform;
        public RotateByCommand(float duration, Vector3 deltaRotation, Transform transform) : base(duration)
        {
            _deltaRotation = deltaRotation;
            _transform = transform;
        }

        public override void Start()
        {
            base.Start();
            // eulerAngles gives each angle in the 0 to 360 range, and the new angles are built per
            // component before Quaternion.Euler turns them back into a rotation.
            _startRotation = _transform.localRotation.eulerAngles;
        }
        protected override void OnUpdate(float t)
        {
            _transform.localRotation = Quaternion.Euler(_startRotation + _deltaRotation * t);
        }
    }

    public class RotateToCommand : DurationCommand
    {
        private Vector3 _startRotation;
        private Vector3 _endRotation;
        private Transform _transform;
        public RotateToCommand(float duration, Vector3 endRotation, Transform transform) : base(duration)
        {
            _endRotation = endRotation;
            _transform = transform;
        }

        public override void Start()
        {
            base.Start();
            _startRotation = _transform.localRotation.eulerAngles;
        }
        protected override void OnUpdate(float t)
        {
            // Interpolation is per Euler component, so going from 350 to 10 on one axis passes
            // through every value between them: a 340-degree turn rather than 20.
            _transform.localRotation = Quaternion.Euler(_startRotation + (_endRotation - _startRotation) * t);
        }
    }

    public class ScaleByCommand : DurationCommand
    {
        private Vector3 _startScale;
        private Vector3 _deltaScale;
        private Transform _transform;
        public ScaleByCommand(float duration, Vector3 deltaScale, Transform transform) : base(duration)
        {
            _deltaScale = deltaScale;
            _transform = transform;
        }

        public override void Start()
        {
            base.Start();
            _startScale = _transform.localScale;
        }
        protected override void OnUpdate(float t)
        {
            // The delta is added, not multiplied: a start scale of (1,1,1) with delta (1,1,1) ends
            // at (2,2,2).
            _transform.localScale = _startScale + _deltaScale * t;
        }
    }

    public class ScaleToCommand : DurationCommand
    {
        private Vector3 _startScale;
        private Vector3 _endScale;

        private Transform _transform;

        public ScaleToCommand(float duration, Vector3 endScale, Transform transform) : base(duration)
        {
            _endScale = endScale;
            _transform = transform;
        }


        public override void Start()
        {
            base.Start();
            _startScale = _transform.localScale;
        }
        protected override void OnUpdate(float t)
        {
            _transform.localScale = _startScale + (_endScale - _startScale) * t;
        }
    }

    public class SequenceCommand : ICommand
    {
        private ICommand[] _commands;
        private int _currentIndex;
        public SequenceCommand(ICommand[] commands)
        {
            _commands = commands;
        }

        public override void Start()
        {
            base.Start();
            _currentIndex = 0;
            // Start goes straight to element 0, so an empty array throws IndexOutOfRangeException
            // here.
            _commands[_currentIndex].Start();
        }

        public override void Stop()
        {
            base.Stop();
            // The bounds check is needed because, after the last child finishes, _currentIndex
            // equals the array length.
            if (_currentIndex < _commands.Length)
            {
                if (_commands[_currentIndex].IsRun())
                {
                    _commands[_currentIndex].Stop();
                }
            }
        }
        public override void Update()
        {
            if (_currentIndex >= _commands.Length)
            {
                return;
            }
            ICommand command = _commands[_currentIndex];
            command.Update();
            if (command.IsRun() == false)
            {
                // The next child is started in the same frame that its predecessor stops, but it
                // is first updated on the following frame.
                _currentIndex++;
                if (_currentIndex < _commands.Length)
                {
                    _commands[_currentIndex].Start();
                }
                else
                {
                    Stop();
                }
            }
        }
    }

    public class TimerCommand : ICommand
    {
        public delegate void TimerCommandCallback();
        public TimerCommandCallback Callback;
        private float _interval;
        private float _elapsed;

        public TimerCommand() { }

        public void SetInterval(float interval)
        {
            _interval = interval;
        }

        public float GetInterval()
        {
            return _interval;
        }
        public override void Start()
        {
            base.Start();
            _elapsed = 0;
        }
        public override void Update()
        {
            _elapsed += Time.deltaTime;

            if (_elapsed >= _interval)
            {
                // Elapsed is reset to 0 rather than reduced by the interval, so time beyond the
                // interval is dropped. With interval 1 and a frame that brings elapsed to 1.3, the
                // next call comes a full second later. At most one callback fires per frame, and
                // an interval of 0 or less fires on every Update.
                _elapsed = 0;
                if (Callback != null)
                {
                    Callback();
                }
            }
        }
    }
}
