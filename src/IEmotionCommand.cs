namespace Briletro
{
	/// <summary>
	/// One timed step of an emotion script (EmotionPlayer): Update runs once when the script's time
	/// passes its time.
	/// </summary>
	public interface IEmotionCommand
	{
		float time { get; }

		void Update();
	}
}
