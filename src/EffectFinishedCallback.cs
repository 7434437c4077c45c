namespace Briletro
{
	/// <summary>エフェクトが終了した時に呼ばれるコールバック</summary>
	public delegate void EffectFinishedCallback( IEffect effect );
} // namespace Briletro
