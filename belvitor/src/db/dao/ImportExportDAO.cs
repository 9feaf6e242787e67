using System;
using System.Collections;

using belvitor.db.sql;
using belvitor.gui.tools;

namespace belvitor.db.dao
{
	/// <summary>
	/// Saved import and export settings
	/// </summary>
	internal class ImportExportDAO
	{
		#region Saved settings
		/// <summary>
		/// Valid saved imports of a category for the given provider short names
		/// </summary>
		internal static ArrayList GetCategorySavedImports(long lCatID, ArrayList alShortNames)
		{
			// Empty or null provider list returns an empty result instead of building "()" after
			// the SQL fragment.
			if (alShortNames == null || alShortNames.Count == 0)
			{
				return new ArrayList();
			}
			// The fragment must end where a parenthesized list fits; only lCatID is bound as a
			// parameter.
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetValidCategorySavedImports + "(" + StringUtils.ListToString(alShortNames) + ") order by idsImportName", lCatID, null);
		}

		/// <summary>
		/// Valid saved exports of a category for the given provider short names
		/// </summary>
		internal static ArrayList GetCategorySavedExports(long lCatID, ArrayList alShortNames)
		{
			if (alShortNames == null || alShortNames.Count == 0)
			{
				return new ArrayList();
			}
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetValidCategorySavedExports + "(" + StringUtils.ListToString(alShortNames) + ") order by edsExportName", lCatID, null);
		}
		#endregion
	}
}
