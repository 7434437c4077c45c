namespace Briletro
{
	/// <summary>
	/// レシピ一覧の一件. The sort keys of the recipe list and how a recipe is shown by its held
	/// materials.
	/// </summary>
	public class UIRecipeListData
	{
		//! 並べ替えの種類 (the tags of LegacyUISortFilterRecipe's sort entries).
		public enum SortType
		{
			Name,
			Rank,
			Get,
			Create,
		}

		//! 素材の揃い方による表示.
		public enum DisplayType
		{
			NotHaveMaterial,
			HaveAllMaterial,
		}
	}
}
