/*
 * Reads and soft-deletes document history. DocumentHistory rows go through BaseDAO, while their
 * per-page DocPageHistory rows go through RepoBaseDAO and are linked to them by dphDhID. Every
 * query filters on the valid flag, so rows marked deleted here no longer appear in later reads.
 */
using System;
using System.Collections;

using belvitor.gui.tools;
using belvitor.db.repo;

namespace belvitor.db.dao
{
	/// <summary>
	/// Summary description for DocHistoryDAO.
	/// </summary>
	internal class DocHistoryDAO
	{
		internal static ArrayList GetDocHistory( long lDocID )
		{
			string sHql = "from DocumentHistory where dhValid<>0 and dhDocID=? order by dhID";
			ArrayList aItems = BaseDAO.GetDataList( sHql, lDocID, null );
			return aItems;
		}
		
		internal static ArrayList GetDocPagesHistory( long lDhID )
		{
			string sHql = "from DocPageHistory where dphValid<>0 and dphDhID=? order by dphID";
			ArrayList aItems = RepoBaseDAO.GetDataList( sHql, lDhID, null );
			return aItems;
		}

		internal static bool HasDocPagesHistory( long lDhID )
		{
			string sHql = "select count(*) from DocPageHistory dph where dph.dphValid<>0 and dph.dphDhID=?";
			long lCnt = ( long )RepoBaseDAO.GetSingleData( sHql, lDhID, null );
			return !( lCnt == 0 );
		}

		internal static int GetDocHistoryPagesNumber( long lDhID )
		{
			string sHql = "select count(*) from DocPageHistory dph where dph.dphValid<>0 and dph.dphDhID=?";
			long lCnt = ( long )RepoBaseDAO.GetSingleData( sHql, lDhID, null );
			return ( int )lCnt;
		}

		internal static DocPageHistory GetDocPageHistoryData( long lDhID, int iPageNo )
		{
			string sHql = "from DocPageHistory where dphValid<>0 and dphDhID=? and dphPageNo=?";
			return ( DocPageHistory )RepoBaseDAO.GetSingleData( sHql, lDhID, iPageNo );
		}

		internal static void DeleteDocHistory( long lDocID, bool bHasPagesHistory )
		{
			// Deletion is soft: each row is flagged invalid, stamped with the current time and
			// logged-in user, and saved rather than removed.
			ArrayList aItemsHistory = GetDocHistory( lDocID );
			foreach ( belvitor.db.model.DocumentHistory dh in aItemsHistory )
			{
				dh.dhValid = false;
				dh.dhDeleted = DateTime.Now;
				dh.dhDeletedBy = Globals.loggedUserID;
				BaseDAO.SaveData( dh );

				// Page rows are looked up only when the caller says they exist; otherwise no
				// repository query is made.
				if ( bHasPagesHistory )
					DeleteDocPagesHistory( dh.dhID );
			}
		}

		internal static void DeleteDocPagesHistory( long lDhID )
		{
			ArrayList aPagesHistory = GetDocPagesHistory( lDhID );
			foreach ( belvitor.db.repo.DocPageHistory dph in aPagesHistory )
			{
				dph.dphValid = false;
				dph.dphDeleted = DateTime.Now;
				dph.dphDeletedBy = Globals.loggedUserID;

				// Page content, text and settings are cleared, so the kept row no longer holds the
				// page itself.
				dph.dphPageData = null;
				dph.dphPageText = null;
				dph.dphSettings = null;

				RepoBaseDAO.SaveData( dph );
			}
		}


	}
}
