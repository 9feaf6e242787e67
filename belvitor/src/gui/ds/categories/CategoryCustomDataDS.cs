using belvitor.db.model;

namespace belvitor.gui.ds.categories
{
	/// <summary>
	/// Custom data of a category.
	/// </summary>
	internal class CategoryCustomDataDS : BaseDS
	{
		internal CategoryCustomDataDS(Category category)
			: base(typeof(CustomData), "cd", "category", category)
		{
			// Custom data is reached through CategoryCustomData link rows, joined on their
			// "customData" field.
			SetRelData(typeof(CategoryCustomData), "ccd", "customData");
		}
	}
}
