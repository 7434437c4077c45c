/*
 * Three bool handlers that get a Character when a trigger begins, ends or is hit.
 */
namespace Briletro
{
	public interface ITriggerListener
	{
		bool OnTriggerBegin(Character chara);
		bool OnTriggerEnd(Character chara);
		bool OnTriggerHit(Character chara);
	}
}
