/*
 * Lists the documents linked to one category through CategoryDocument rows, and creates or removes
 * such links. Deleting runs the base deletion first and then, if the document is no longer valid,
 * removes the document itself through DeleteDS.
 */
using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.ds.categories
{
	/// <summary>
	/// Documents of a category.
	/// </summary>
	internal class CategoryDocumentsDS : BaseDS
	{
		internal CategoryDocumentsDS(Category category)
			: base(typeof(Document), "doc", "category", category)
		{
			SetRelData(typeof(CategoryDocument), "cd", "document");
		}

		public override void DeleteData(object data)
		{
			base.DeleteData(data);

			// Remove Document as totally DELETED, if nowhere else invoked
			if (!((Document)data).docValid)
				DeleteDS.DeleteDocument((Document)data);
		}

		internal static CategoryDocument AddDocument(Document data, Category parent)
		{
			CategoryDocument cd = new CategoryDocument();
			cd.category = parent;
			cd.document = data;
			cd.cdValid = true;
			// Stamps the link with the time it was added and the logged-in user before it is
			// saved.
			TableUtils.SetUserTimestamp(cd, "cdAdded", "cdAddedBy", Globals.loggedUserID);
			BaseDAO.SaveData(cd);
			return cd;
		}
	}
}
