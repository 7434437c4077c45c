/*
 * Fades the target as it moves: alpha is one minus progress, so 0.5 at halfway, and it returns to
 * 1 at each repeat leg.
 */
namespace Briletro
{
	/// <summary>
	/// UIOptFuncMovableTimeBaseの動きに合わせて透明度も変える. 動き始めは見えて, 着く時に消える.
	/// </summary>
	public class UIOptFuncMovableTimeBaseAlpha : UIOptFuncMovableTimeBase
	{
		public UIOptFuncMovableTimeBaseAlpha(UIBase _target) : base(_target)
		{
		}

		protected override void apply(float rate)
		{
			target.setAlphaColor(1f - rate);
		}
	}
}
