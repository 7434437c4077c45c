/*
 * Item effect data: a selection type, a command effect type and two int parameters.
 */
namespace Briletro
{
	public struct ItemEffectInfo
	{
		public SelectType selectType;
		public CommandEffectType type;
		public int value1;
		public int value2;
	}
}
