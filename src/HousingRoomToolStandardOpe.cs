namespace Briletro
{
	/// <summary>
	/// One operation of the room book (RoomingEditController runs it): Operate each frame until it
	/// answers true; the server's events meanwhile go to OnPacketReceive (true: taken).
	/// </summary>
	public abstract class HousingRoomToolOpe
	{
		public abstract bool Operate(RoomingEditController cont);

		public abstract bool OnPacketReceive(object sender, HousingRoomPacketEvent.EventArgs args);

		/// <summary>
		/// Ends the operation at its exit phase (the room book is closing).
		/// </summary>
		public abstract void Cancel();
	}

	/// <summary>
	/// An operation that runs through the phases of TPhase, from its first phase to its exit
	/// phase; _phase holds where it is.
	/// </summary>
	public abstract class HousingRoomToolStandardOpe<TPhase> : HousingRoomToolOpe
		where TPhase : struct
	{
		public class Phase
		{
			public TPhase Value;

			public Phase(TPhase value)
			{
				Value = value;
			}

			public void Shift(TPhase next)
			{
				Value = next;
			}

			/// <summary>
			/// Moves on to next only when the step is done.
			/// </summary>
			public void Shift(bool done, TPhase next)
			{
				if (done)
				{
					Value = next;
				}
			}
		}

		protected Phase _phase;
		private TPhase _exitPhase;

		protected HousingRoomToolStandardOpe(TPhase firstPhase, TPhase exitPhase)
		{
			_phase = new Phase(firstPhase);
			_exitPhase = exitPhase;
		}

		public override void Cancel()
		{
			_phase.Shift(_exitPhase);
		}
	}
}
