using System;
using System.Collections;

using belvitor.db.model;
using belvitor.db.sql;

namespace belvitor.db.dao
{
	/// <summary>
	/// Documents to archive, archives and archived documents
	/// </summary>
	internal class ArchiveDAO
	{
		#region Documents to archive
		/// <summary>
		/// Valid, not archived documents flagged for quick archiving (iDaysOld &gt; 0: not changed for so many days)
		/// </summary>
		internal static ArrayList GetQuickArchiveDocs(int iDaysOld)
		{
			// iDaysOld of zero or less means no age limit.
			if (iDaysOld > 0)
			{
				// The cutoff keeps the current time of day: 30 gives the moment exactly 30 days
				// before now, not midnight.
				return BaseDAO.GetDataList(DmsDataSQL.sqlGetQuickArchDocsDaysOld, DateTime.Now.AddDays(-iDaysOld), null);
			}
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetQuickArchDocs, null, null);
		}

		/// <summary>
		/// Valid, not archived documents (iDaysOld &gt; 0: not changed for so many days)
		/// </summary>
		internal static ArrayList GetValidArchiveDocs(int iDaysOld)
		{
			if (iDaysOld > 0)
			{
				return BaseDAO.GetDataList(DmsDataSQL.sqlGetValidArchDocsDaysOld, DateTime.Now.AddDays(-iDaysOld), null);
			}
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetValidArchDocs, null, null);
		}
		#endregion

		#region Archives
		/// <summary>
		/// Archives holding valid documents (requested only / with documents not restored yet)
		/// </summary>
		internal static ArrayList GetValidDocumentArchives(bool bRequestedOnly, bool bNotRestored)
		{
			// bRequestedOnly takes precedence over bNotRestored; with both false, all archives are
			// returned.
			if (bRequestedOnly)
			{
				return BaseDAO.GetDataList(DmsDataSQL.sqlGetRequestedDocArchives, null, null);
			}
			if (bNotRestored)
			{
				return BaseDAO.GetDataList(DmsDataSQL.sqlGetNotRestoredDocArchives, null, null);
			}
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetAllDocArchives, null, null);
		}

		internal static ArrayList GetRequestedDocsInArchive(DocumentArchive docArchive)
		{
			// The archive is bound as the only positional parameter.
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetDocsInArchiveRequested, docArchive, null);
		}

		internal static ArrayList GetNotRestoredDocsInArchive(DocumentArchive docArchive)
		{
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetDocsInArchiveNotRestored, docArchive, null);
		}

		internal static ArrayList GetAllDocsInArchive(DocumentArchive docArchive)
		{
			return BaseDAO.GetDataList(DmsDataSQL.sqlGetDocsInArchiveAll, docArchive, null);
		}
		#endregion
	}
}
