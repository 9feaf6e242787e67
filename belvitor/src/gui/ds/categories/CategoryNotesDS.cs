using System.Data.SqlClient;

using belvitor.db.model;
using belvitor.gui.ds.categories;
using belvitor.gui.tools;

namespace belvitor.gui.ds.categories
{
	/// <summary>
	/// Summary description for CategoryNotesDS.
	/// </summary>
	class CategoryNotesDS : BaseDS
	{
		/// <summary>
		/// Data managing for notes.
		/// </summary>
		/// <param name="category">Category</param>
		internal CategoryNotesDS(Category category)
			: base(typeof(Note), "nt", "category", category)
		{
			// Notes are joined to the category through CategoryNote rows, aliased "cn", via their
			// "note" property.
			this.SetRelData(typeof(CategoryNote), "cn", "note");
		}

	} // class CategoryNotesDS
} // namespace
