/*
 * Tests of the command framework, driven by hand. Each helper frame runs one engine frame and then
 * calls the command's Update once. The constructor sets frameStep to 0.25 s, so each frame count
 * stands for quarter seconds, and Dispose restores 1/30 s and resets the engine for later tests.
 * Position, scale and rotation are compared within 1e-4 to allow for float error in the
 * interpolation.
 */
using System;
using Briletro;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The command framework of ICommand.cs, driven by the engine stand-in's frames (0.25 s each).
	[Collection("Engine")]
	public class CommandTests : IDisposable
	{
		public CommandTests()
		{
			EngineLoop.Reset();
			// At 0.25 s a frame, a 1 s command ends on the fourth frame and a 0.5 s command on the
			// second, and the assertions below count on this.
			EngineLoop.frameStep = 0.25f;
		}

		public void Dispose()
		{
			// frameStep is static, and one test changes it to 0.5, so it has to be restored for
			// the rest of the collection.
			EngineLoop.frameStep = 1f / 30f;
			EngineLoop.Reset();
		}

		static void Frames(ICommand command, int count)
		{
			for (int i = 0; i < count; i++)
			{
				EngineLoop.Frame();
				command.Update();
			}
		}

		static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4f, $"expected {expected}, got {actual}");

		[Fact]
		public void MoveToReachesItsTargetOverFrames()
		{
			var transform = new GameObject("mover").transform;
			transform.localPosition = new Vector3(0f, 2f, 0f);
			var move = new MoveToCommand(1f, new Vector3(4f, 2f, 0f), transform);
			move.Start();
			// Worked example: x goes from 0 to 4 over 1 s, which is 1 per 0.25 s frame. That gives
			// x = 1 after one frame, still running after three, and exactly 4 and stopped after
			// the fourth.
			Frames(move, 1);
			Near(new Vector3(1f, 2f, 0f), transform.localPosition);
			Frames(move, 2);
			Assert.True(move.IsRun());
			Frames(move, 1);
			Near(new Vector3(4f, 2f, 0f), transform.localPosition);
			Assert.False(move.IsRun());
		}

		[Fact]
		public void SequenceStartsTheNextStepInTheFrameThePreviousEnds()
		{
			var transform = new GameObject("mover").transform;
			var sequence = new SequenceCommand(new ICommand[] {
				new MoveByCommand(0.5f, new Vector3(1f, 0f, 0f), transform),
				new MoveByCommand(0.5f, new Vector3(0f, 1f, 0f), transform),
			});
			sequence.Start();
			// Each step takes two frames. After three, the first step is done (x = 1) and the
			// second is halfway (y = 0.5). This shows the second step started in the same frame
			// the first one ended.
			Frames(sequence, 3);
			Near(new Vector3(1f, 0.5f, 0f), transform.localPosition);
			Assert.True(sequence.IsRun());
			Frames(sequence, 1);
			Near(new Vector3(1f, 1f, 0f), transform.localPosition);
			Assert.False(sequence.IsRun());
		}

		[Fact]
		public void GroupRunsUntilItsLongestChildEnds()
		{
			var transform = new GameObject("mover").transform;
			var group = new GroupCommand(new ICommand[] {
				new MoveToCommand(0.5f, new Vector3(2f, 0f, 0f), transform),
				new ScaleToCommand(1f, new Vector3(3f, 3f, 3f), transform),
				new RotateToCommand(1f, new Vector3(0f, 90f, 0f), transform),
			});
			group.Start();
			// After two frames (0.5 s) the move is done at x = 2. The scale is halfway from its
			// starting 1 to 3, which gives 2.
			Frames(group, 2);
			Near(new Vector3(2f, 0f, 0f), transform.localPosition);
			Near(new Vector3(2f, 2f, 2f), transform.localScale);
			Assert.True(group.IsRun());
			Frames(group, 2);
			Near(new Vector3(3f, 3f, 3f), transform.localScale);
			Near(new Vector3(0f, 90f, 0f), transform.localEulerAngles);
			Assert.False(group.IsRun());
		}

		[Fact]
		public void RepeatCarriesLeftoverTimeIntoTheNextPass()
		{
			EngineLoop.frameStep = 0.5f;
			var transform = new GameObject("mover").transform;
			var repeat = new RepeatCommand(new MoveByCommand(0.75f, new Vector3(1f, 0f, 0f), transform), 2);
			repeat.Start();
			// Two frames of 0.5 s make 1 s. The first 0.75 s pass ends at x = 1, and the extra
			// 0.25 s does not yet move the second pass.
			Frames(repeat, 2);
			Near(new Vector3(1f, 0f, 0f), transform.localPosition);
			Assert.True(repeat.IsRun());
			// The second pass starts with the 0.25 s left over, so one more frame of 0.5 s ends it.
			Frames(repeat, 1);
			Near(new Vector3(2f, 0f, 0f), transform.localPosition);
			Assert.False(repeat.IsRun());
		}

		[Fact]
		public void ZeroLengthRepeatAndASequenceEndedInsideAGroupKeepTheFramesGoing()
		{
			var transform = new GameObject("mover").transform;
			// A step of no length counts one pass a frame.
			var repeat = new RepeatCommand(new MoveByCommand(0f, new Vector3(1f, 0f, 0f), transform), 3);
			repeat.Start();
			// The frames run on a task with a 5 s wait, so a repeat that never finishes its frame
			// fails the test instead of hanging it. Three frames are expected to finish the three
			// passes.
			Assert.True(System.Threading.Tasks.Task.Run(() => Frames(repeat, 3)).Wait(5000), "the repeat never ends its frame");
			Assert.False(repeat.IsRun());

			// The group goes on updating its sequence after the sequence's last step ended.
			var group = new GroupCommand(new ICommand[] {
				new SequenceCommand(new ICommand[] { new MoveByCommand(0.25f, new Vector3(0f, 1f, 0f), transform) }),
				new MoveByCommand(1f, new Vector3(1f, 0f, 0f), transform),
			});
			group.Start();
			// Four frames make 1 s, the length of the longer move. The group is expected to end
			// then, even though its sequence finished after the first frame.
			Frames(group, 4);
			Assert.False(group.IsRun());
		}

		[Fact]
		public void TimerCallsBackEachIntervalAndKeepsRunning()
		{
			int calls = 0;
			var timer = new TimerCommand();
			timer.SetInterval(0.5f);
			timer.Callback = () => calls++;
			timer.Start();
			// A 0.5 s interval is two frames. So there is no call after one frame and two calls
			// after four (1 s), and the timer is still running afterwards.
			Frames(timer, 1);
			Assert.Equal(0, calls);
			Frames(timer, 3);
			Assert.Equal(2, calls);
			Assert.True(timer.IsRun());
		}
	}
}
