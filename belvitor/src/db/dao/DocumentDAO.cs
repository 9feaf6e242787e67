/*
 * Reads and updates document data through NHibernate HQL queries. Page rows (DocPage) go through
 * RepoBaseDAO or a repository session from HibernateUtil, while documents, templates, notes and
 * custom data go through BaseDAO. Every DocPage query filters on dpgValid<>0, so clearing that
 * flag hides a page from all of them. Both page-writing methods open a session and a transaction,
 * update each matching page and commit. On error they roll back and rethrow, and they always close
 * the session.
 */
using System;
using System.Collections;
using NHibernate;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.main;
using belvitor.gui.security;
using belvitor.gui.tools;
namespace belvitor.db.dao {
	/// <summary>
	/// Summary description for DocumentDAO.
	/// </summary>
	internal class DocumentDAO {
		//--------------------------------------------------------------
		internal static int GetDocPagesNumber(long lDocID) {

			string sHql =
				"select count(*) " +
				"from DocPage dpg " +
				"where dpg.dpgValid<>0 " +
				"and dpg.dpgDocID=?";

			// count(*) comes back boxed, and C# unboxing needs the exact type, so the value is
			// unboxed as long before it is narrowed to int.
			long lPagesNumber = (long)RepoBaseDAO.GetSingleData(
				sHql,
				lDocID,
				null);

			return (int)lPagesNumber;
		}

		//--------------------------------------------------------------
		internal static DocPage GetDocPageData(long lDocID, int iPageNo) {

			string sHql =
				"from DocPage " +
				"where dpgValid<>0 " +
				"and dpgDocID=? " +
				"and dpgPageNo=?";

			// A page is addressed by document ID plus page number, filling both positional
			// placeholders in that order.
			DocPage page = (DocPage)RepoBaseDAO.GetSingleData(
				sHql,
				lDocID,
				iPageNo);

			return page;
		}

		//--------------------------------------------------------------
		internal static ArrayList GetDocPages(long lDocID) {

			string sHql =
				"from DocPage " +
				"where dpgValid<>0 " +
				"and dpgDocID=? " +
				"order by dpgPageNo";

			return RepoBaseDAO.GetDataList(sHql, lDocID, null);
		}

		//--------------------------------------------------------------
		internal static void DeleteDocPages(long lDocID, long lUserID) {

			ISession session = null;
			ITransaction tx = null;

			try {
				session = HibernateUtil.GetRepoSession();
				tx = session.BeginTransaction();

				string sHql =
					"from DocPage " +
					"where dpgValid<>0 " +
					"and dpgDocID=? " +
					"order by dpgID";

				IEnumerable enm = session.CreateQuery(sHql).
					SetParameter(0, lDocID).Enumerable();

				// Each page is soft-deleted: clearing dpgValid drops it from every page query in
				// this class, and the deletion time and user are stamped. If the document has no
				// valid page, the loop is skipped and an empty transaction commits.
				foreach (DocPage page in enm) {
					page.dpgValid = false;
					page.dpgDeleted = DateTime.Now;
					page.dpgDeletedBy = lUserID;

					session.SaveOrUpdate(page);
				}

				tx.Commit();
			} catch (Exception) {
				// The rollback runs only if BeginTransaction returned a transaction. The bare
				// throw then passes the original exception and stack trace to the caller.
				if (tx != null)
					tx.Rollback();

				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}		
		}

		//--------------------------------------------------------------
		internal static void SetDocArchived(
			Document document,
			DocumentArchive archive,
			long lUserID) {

			ISession session = null;
			ITransaction tx = null;

			try {
				session = HibernateUtil.GetRepoSession();
				tx = session.BeginTransaction();

				string sHql =
					"from DocPage " +
					"where dpgValid<>0 " +
					"and dpgDocID=? " +
					"order by dpgID";

				IEnumerable enm = session.CreateQuery(sHql).
					SetParameter(0, document.docID).Enumerable();

				// Page content and text are cleared but dpgValid stays set, so archived pages
				// still count in GetDocPagesNumber and still come back from GetDocPages, only
				// empty.
				foreach (DocPage page in enm) {
					//blank page data
					page.dpgPageData = null;
					page.dpgPageText = null;
					page.dpgModified = DateTime.Now;
					page.dpgModifiedBy = lUserID;

					session.SaveOrUpdate(page);
				}

				tx.Commit();
			} catch (Exception) {
				if (tx != null)
					tx.Rollback();

				throw;
			} finally {
				HibernateUtil.CloseRepoSession(session);
			}

			//set archived
			document.documentArchive = archive;
			// The document fields change only after the page transaction has committed. If that
			// transaction throws, the rethrow leaves the method before any document field is set.
			document.docArchived = DateTime.Now;
			document.docArchivedBy = lUserID;

			//restarted req flag
			document.docRequested = null;
			// Request and restore stamps are cleared, so an archived document carries nothing over
			// from an earlier request or restore.
			document.docRequestedBy = null;
			document.docRestored = null;
			document.docRestoredBy = null;

			//save document
			BaseDAO.SaveData(document);
		}

		//--------------------------------------------------------------
		internal static void SetDocRestored(Document document, long lUserID) {

			//remove archived
			document.docArchived = null;
			// Restoring clears the archive stamps and request fields and stamps the restore. It
			// leaves documentArchive and the page rows as they are and saves only the document.
			document.docArchivedBy = null;

			//set restored, restarted req flag
			document.docRequested = null;
			document.docRequestedBy = null;
			document.docRestored = DateTime.Now;
			document.docRestoredBy = lUserID;

			//save document
			BaseDAO.SaveData(document);
		}

		//--------------------------------------------------------------
		internal static ArrayList GetDocTemplates(string sGroups) {

			//empty list
			if (sGroups == null || sGroups.Length == 0)
				return new ArrayList();

			// sGroups is spliced directly into the IN list, so it must already be a
			// comma-separated list of group values. The empty check above returns an empty list
			// without running any query.
			string sHql =
				" select doc " +
				"from DocumentTemplateToGroup dtg " + 
				" inner join dtg.document doc " + 
				" where dtgValid<>0 " +
				"and dtg.group in (" + sGroups + ")";

			ArrayList alDocs = BaseDAO.GetDataList(sHql, null, null);
			// The raw join result goes to Permissions.FilterPrivSensData with the select alias
			// "doc" and the template object type, and the returned list replaces it.
			alDocs = Permissions.FilterPrivSensData(
				alDocs,
				"doc",
				ObjTypes.DOC_TEMPLATE);

			return alDocs;
		}

		//--------------------------------------------------------------
		internal static ArrayList GetDocNotes(long lDocID) {

			// Only the DocumentNote link is checked for validity; the joined Note rows have no
			// validity filter of their own.
			string sHql =
				"select nt " +
				"from DocumentNote dn " + 
				"inner join dn.note nt " + 
				"where dn.dnValid<>0 " +
				"and dn.document.docID=?";

			return BaseDAO.GetDataList(sHql, lDocID, null);
		}

		//--------------------------------------------------------------
		internal static ArrayList GetDocCustomData(long lDocID){

			// Both the link row and the custom data must be valid. cdParentID is null keeps only
			// top-level entries and leaves out their children.
			string sHql =
				"select cd " +
				"from DocumentCustomData dcd " + 
				"inner join dcd.customData cd " + 
				"where dcd.dcdValid<>0 " +
				"and dcd.document.docID=? " +
				"and cd.cdValid<>0 " +
				"and cd.cdParentID is null";

			return BaseDAO.GetDataList(sHql, lDocID, null);
		}

		//--------------------------------------------------------------
		internal static ArrayList GetDocCategoryCustomData(long lDcID) {

			// Uses the same filters as GetDocCustomData, but the link is
			// DocumentCategoryCustomData keyed by the category's dcID.
			string sHql =
				"select cd " +
				"from DocumentCategoryCustomData dccd " + 
				"inner join dccd.customData cd " + 
				"where dccd.dccdValid<>0 " +
				"and dccd.documentCategory.dcID=? " +
				"and cd.cdValid<>0 " +
				"and cd.cdParentID is null";

			return BaseDAO.GetDataList(sHql, lDcID, null);
		}

		//--------------------------------------------------------------
		internal static string GetDocFilename(long lDocID) {

			// An ID of 0 returns null without querying the repository.
			if (lDocID == 0)
				return null;

			string sHql =
				"select dpg.dpgPageName " +
				"from DocPage dpg " +
				"where dpg.dpgValid<>0 " +				
				"and dpg.dpgDocID=?";

			string sFilename =(string)RepoBaseDAO.GetSingleData(
				sHql,
				lDocID,
				null);
		
			return sFilename;
		}

		//------------------------------------------------------------------
		internal static Document FindDocumentBySubject(
			string sDocSubject,
			ArrayList alDocIDs) {

			//nothing to do
			if (sDocSubject == null || sDocSubject.Length == 0)
				return null;

			if (alDocIDs == null || alDocIDs.Count == 0)
				return null;

			// The IDs are turned into text by StringUtils.ListToString and spliced into the IN
			// list. The subject is passed as the only positional parameter.
			string sDocIDs = StringUtils.ListToString(alDocIDs);
			// upper on both sides makes the subject match case-insensitive, so "Invoice" matches a
			// stored "INVOICE".
			string sHql =
				" from Document " +
				" where docValid<>0 " +
				" and upper(docSubject)=upper(?) " +
				" and docID in (" + sDocIDs + ")";

			Document document = (Document)BaseDAO.GetSingleData(
				sHql,
				sDocSubject,
				null);

			return document;
		}
	}
}
