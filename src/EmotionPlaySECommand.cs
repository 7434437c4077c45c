namespace Briletro
{
	/// <summary>
	/// Plays a sound effect at the command's time, after its delay. The sound is requested when
	/// the command is made.
	/// </summary>
	public class EmotionPlaySECommand : IEmotionCommand
	{
		private EmotionPlayer _player;
		private int _seId;
		private float _delay;

		public float time { get; private set; }

		public EmotionPlaySECommand(EmotionPlayer player, float time, int seId, float delay)
		{
			_player = player;
			this.time = time;
			_seId = seId;
			_delay = delay;
			player.LoadSE(seId);
		}

		public void Update()
		{
			_player.PlaySE(_seId, _delay);
		}
	}
}
