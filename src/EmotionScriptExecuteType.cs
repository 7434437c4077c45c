namespace Briletro
{
	/// <summary>
	/// What one line of an emotion script does (EmotionController.ParseCommand reads its stack by it).
	/// </summary>
	public enum EmotionScriptExecuteType
	{
		//! 演出再生時間: stack 0 = the play time (seconds)
		PlayTime,
		//! ループポイント: stack 0 = the loop end, 1 = the loop start (seconds)
		LoopPoint,
		//! エフェクト再生: time, name, bone, offset x/y/z, rotation x/y/z, scale, effect number
		PlayEffect,
		//! トレースエフェクト再生 (the effect follows the bone): the same stack as PlayEffect
		PlayEffectTrace,
		//! SE再生: time, SE id, delay
		PlaySE,
	}
}
