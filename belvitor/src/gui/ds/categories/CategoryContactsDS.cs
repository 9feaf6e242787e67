/*
 * Configures a BaseDS for Contact rows (alias co) tied to a category through CategoryContact links
 * (alias cc), ordered by first, last and company name.
 */
using belvitor.db.model;
namespace belvitor.gui.ds.categories {
	/// <summary>
	/// Summary description for CategoryContactsDS.
	/// </summary>
	internal class CategoryContactsDS : BaseDS {
		internal CategoryContactsDS(Category category) : base(typeof(Contact), "co", "category", category) {
			SetRelData(typeof(CategoryContact), "cc", "contact");
			OrderBy = "coFirstName, coLastName, coCompanyName";
		}
	}
}
