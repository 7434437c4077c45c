/*
 * Moves a UIBase from a start point to a destination over a set number of seconds, advancing by
 * the frame time on each update. With the brake on, the motion slows as it nears the end. With
 * auto repeat on, the two ends are swapped on arrival so the target goes back and forth.
 * Subclasses get the progress of each step through apply.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIBaseに付けて, 今の位置から目的の位置まで決まった時間で動かす. ブレーキありなら着く前に緩める.
	/// 繰り返しありなら, 着いたら折り返して二点の間を往復する.
	/// </summary>
	public class UIOptFuncMovableTimeBase : UIOptionalFunction
	{
		protected UIBase target;
		private Vector2 start;
		private Vector2 destination;
		private float time;
		private float duration = 1f;
		private bool moving;
		private bool brake;
		private bool autoRepeat;

		public UIOptFuncMovableTimeBase(UIBase _target)
		{
			target = _target;
		}

		//! 今の位置(繰り返しの起点があればそこ)から目的の位置へ動き始める.
		public void setDestinationPosition(int x, int y)
		{
			// While repeating and already moving, the existing start is kept as the other end; in
			// every other case the start becomes the target's current position.
			if (autoRepeat == false || moving == false) {
				start = new Vector2(target.getX(), target.getY());
			}
			destination = new Vector2(x, y);
			time = 0f;
			moving = true;
		}

		//! 往復の片方の端.
		public void setAutoRepeatPosition(int x, int y)
		{
			start = new Vector2(x, y);
			moving = false;
		}

		public void setAutoRepeat(bool repeat)
		{
			autoRepeat = repeat;
		}

		//! 動くのにかかる秒.
		public void setMoveSpeedTimeBase(float seconds)
		{
			duration = seconds;
		}

		public void setBrakeFlag(bool flag)
		{
			brake = flag;
		}

		public override void update()
		{
			if (moving == false) {
				return;
			}
			time += Time.deltaTime;
			// A duration of zero or less ends the move in a single update.
			float rate = duration <= 0f ? 1f : Mathf.Clamp01(time / duration);
			// The brake curve is 1 - (1 - rate)²: halfway through the time, the target is three
			// quarters of the way there.
			float eased = brake ? 1f - (1f - rate) * (1f - rate) : rate;
			Vector2 position = Vector2.Lerp(start, destination, eased);
			// The position is truncated to whole pixels.
			target.setPosition((int)position.x, (int)position.y);
			apply(rate);
			if (rate >= 1f) {
				// The ends are swapped and the timer restarted, so the next leg runs back over the
				// same path.
				if (autoRepeat) {
					Vector2 turn = start;
					start = destination;
					destination = turn;
					time = 0f;
				} else {
					moving = false;
				}
			}
		}

		//! 動きの進み具合(0から1)に合わせて見た目を変える(派生クラス).
		protected virtual void apply(float rate)
		{
		}
	}
}
