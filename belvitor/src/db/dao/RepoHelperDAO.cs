/*
 * Reads the pages of a document and the history of a page from the repository store, passing the
 * table prefix and foreign key field to RepoBaseDAO; two flags select valid rows, invalid rows or
 * both.
 */
using System.Collections;

using belvitor.db.repo;

namespace belvitor.db.dao
{
	/// <summary>
	/// Helper queries on DMSREPO (twin of DataHelperDAO for DMSDATA)
	/// </summary>
	internal sealed class RepoHelperDAO
	{
		internal static ArrayList GetDocPages(long lDocID, bool bGetValid, bool bGetInvalid)
		{
			return RepoBaseDAO.GetDataListByField(typeof(DocPage), "dpg", "dpgDocID", lDocID, bGetValid, bGetInvalid);
		}

		internal static ArrayList GetDocPageHistory(long lDpgID, bool bGetValid, bool bGetInvalid)
		{
			return RepoBaseDAO.GetDataListByField(typeof(DocPageHistory), "dph", "dphDpgID", lDpgID, bGetValid, bGetInvalid);
		}
	}
}
