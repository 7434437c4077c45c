/*
 * Tells whether an option orders a list or narrows it.
 */
namespace Briletro
{
	public enum SortFilterTypeCategory
	{
		Sort,
		Filter
	}
}
