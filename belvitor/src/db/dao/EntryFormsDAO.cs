/*
 * Reads live form-to-category links from EntryFormToCategory, where efcValid<>0 excludes flagged
 * rows, binding the form short name and the category id to the ? placeholders in order. Results
 * come back as category ids, as form names or as one link entity.
 */
namespace belvitor.db.dao
{
	internal class EntryFormsDAO
	{
		
		internal static System.Collections.ArrayList GetEntryFormCategoryIDs(string sFormShortName)
		{
			string hql = " select efc.efcCatID from EntryFormToCategory efc " 
						+ " where efc.efcValid<>0 and efc.efcEntryForm=?";
			System.Collections.ArrayList forms = belvitor.db.dao.BaseDAO.GetDataList(hql, sFormShortName, ((System.Collections.Hashtable)(null)));
			return forms;
		}
		
		internal static belvitor.db.model.EntryFormToCategory GetEntryFormToCategory(string sFormShortName, long lCatID)
		{
			string hql = " from EntryFormToCategory efc " 
						+ " where efc.efcValid<>0 and efc.efcEntryForm=? and efc.efcCatID=?";
			// A null result from GetSingleData passes through the cast and is returned as null.
			object data = belvitor.db.dao.BaseDAO.GetSingleData(hql, sFormShortName, lCatID);
			return ((belvitor.db.model.EntryFormToCategory)(data));
		}
		
		internal static System.Collections.ArrayList GetCategoryEntryForms(long lCatID)
		{
			string hql = " select efc.efcEntryForm from EntryFormToCategory efc " 
						+ " where efc.efcValid<>0 and efc.efcCatID=?";
			System.Collections.ArrayList forms = belvitor.db.dao.BaseDAO.GetDataList(hql, lCatID, ((System.Collections.Hashtable)(null)));
			return forms;
		}
	}
}
