/*
 * Creates, edits, reorders and deletes document pages, and assembles the name/value data used to
 * fill document templates. A page's stored bytes, timestamps and optional extracted text are set
 * here and then persisted through RepoBaseDAO.SaveData. GetDocumentDataHash builds one Hashtable
 * from the document, its custom data, the logged-in user and each parent up the chain. Because
 * SetHashData keeps only the first value written for a key, the order of those steps decides which
 * source wins a name clash. GetCallerDocuments gathers documents under a parent, optionally
 * recursing into child categories or steps, and can mirror that tree into ExportDocsData folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using belvitor.gui.tools;
using belvitor.gui.main;
using belvitor.gui.docproviders;
using belvitor.gui.exportdocs;
using belvitor.gui.security;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.db.repo;
using belvitor.gui.settings;
using belvitor.gui.ds.appointments;
using belvitor.gui.ds.contacts;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;
using belvitor.gui.ds.categories;

namespace belvitor.gui.ds.docs
{
	class DocumentDS
	{
		/// <summary>
		/// Builds and saves page iPageNo of document lDocID from a file on disk and returns it. The
		/// stored page name is the current tick count plus the source extension, so "C:\scan.pdf"
		/// becomes something like "638...123.pdf". When bGetDocText is set and a provider exists
		/// for the file, its text is extracted. TermApplication runs in the finally block so the
		/// provider is shut down even when extraction throws. A failure is only logged, and the
		/// page is still saved without text.
		/// </summary>
		internal static DocPage CreateDocData(long lDocID, int iPageNo, string sPageSettings, string sDocFileName, string sExternalFileName, bool bGetDocText)
		{
			DocPage docPage = new DocPage();
			docPage.dpgDocID = lDocID;
			docPage.dpgPageNo = iPageNo;
			docPage.dpgPageName = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(sDocFileName);
			// Strip path from the external name
			docPage.dpgExternalName = FileUtils.GetFileName(sExternalFileName);
			docPage.dpgSettings = sPageSettings;
			docPage.dpgValid = true;
			TableUtils.SetUserTimestamp(docPage, "dpgAdded", "dpgAddedBy", Globals.loggedUserID);
			docPage.dpgPageData = File.ReadAllBytes(sDocFileName);
			IDocProvider dp = DocProviderFactory.GetDocProviderForFile(sDocFileName);
			if (dp != null)
			  if (bGetDocText)
                try
                {
                    dp.InitApplication(sDocFileName);
                    string sDocText = dp.GetDocumentText(sDocFileName);
                    docPage.dpgPageText = sDocText;
                }
                catch (Exception ex)
                {
                    Globals.LogError(ex);
                }
                finally
                {
                    dp.TermApplication();
                }
			RepoBaseDAO.SaveData(docPage);
			return docPage;
		}

		/// <summary>
		/// Same as the overload above, except the caller supplies the page text, so no document
		/// provider is started.
		/// </summary>
		internal static DocPage CreateDocData(long lDocID, int iPageNo, string sPageSettings, string sDocFileName, string sExternalFileName, string sDocText)
		{
			DocPage docPage = new DocPage();
			docPage.dpgDocID = lDocID;
			docPage.dpgPageNo = iPageNo;
			docPage.dpgPageName = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(sDocFileName);
			// Strip path from the external name
			docPage.dpgExternalName = FileUtils.GetFileName(sExternalFileName);
			docPage.dpgSettings = sPageSettings;
			docPage.dpgValid = true;
			TableUtils.SetUserTimestamp(docPage, "dpgAdded", "dpgAddedBy", Globals.loggedUserID);
			docPage.dpgPageData = File.ReadAllBytes(sDocFileName);
			docPage.dpgPageText = sDocText;
			RepoBaseDAO.SaveData(docPage);
			return docPage;
		}

        /// <summary>
        /// Takes the page bytes and text from the caller and reads nothing from disk. The page name
        /// is the file-name part of sDocFileName as given, not a new tick-based name, so callers
        /// such as CopyTemplatePages build the name they want beforehand.
        /// </summary>
        internal static DocPage CreateDocData(long lDocID, int iPageNo, string sPageSettings, string sDocFileName, string sExternalFileName, byte[] btData, string sText)
        {
            DocPage docPage = new DocPage();
            docPage.dpgDocID = lDocID;
            docPage.dpgPageNo = iPageNo;
            docPage.dpgPageName = FileUtils.GetFileName(sDocFileName);
            // Strip path from the external name
            docPage.dpgExternalName = FileUtils.GetFileName(sExternalFileName);
            docPage.dpgSettings = sPageSettings;
            docPage.dpgValid = true;
            TableUtils.SetUserTimestamp(docPage, "dpgAdded", "dpgAddedBy", Globals.loggedUserID);
            docPage.dpgPageData = btData;
			docPage.dpgPageText = sText;
            RepoBaseDAO.SaveData(docPage);
            return docPage;
        }

        /// <summary>
        /// Replaces an existing page's name, bytes and text with the contents of sDocFileName,
        /// stamps the modified fields and saves. The external name is left unchanged.
        /// </summary>
        internal static void ModifyDocPage(DocPage docPage, string sDocFileName, string sDocText)
        {
			docPage.dpgPageName = FileUtils.GetFileName(sDocFileName);
			docPage.dpgPageData = File.ReadAllBytes(sDocFileName);
			docPage.dpgPageText = sDocText;
			TableUtils.SetUserTimestamp(docPage, "dpgModified", "dpgModifiedBy", Globals.loggedUserID);
			RepoBaseDAO.SaveData(docPage);
        }

        /// <summary>
        /// Like the overload above, but also replaces the external name with the file-name part of
        /// sDocExtName.
        /// </summary>
        internal static void ModifyDocPage(DocPage docPage, string sDocFileName, string sDocExtName, string sDocText)
        {
            docPage.dpgPageName = FileUtils.GetFileName(sDocFileName);
            docPage.dpgExternalName = FileUtils.GetFileName(sDocExtName);
            docPage.dpgPageData = File.ReadAllBytes(sDocFileName);
            docPage.dpgPageText = sDocText;
            TableUtils.SetUserTimestamp(docPage, "dpgModified", "dpgModifiedBy", Globals.loggedUserID);
            RepoBaseDAO.SaveData(docPage);
        }

        /// <summary>
        /// Replaces page content from an in-memory byte array instead of a file.
        /// </summary>
        internal static void ModifyDocPage(DocPage docPage, string sDocFileName, byte[] btData, string sDocText)
        {
            docPage.dpgPageName = FileUtils.GetFileName(sDocFileName);
            docPage.dpgPageData = btData;
            docPage.dpgPageText = sDocText;
            TableUtils.SetUserTimestamp(docPage, "dpgModified", "dpgModifiedBy", Globals.loggedUserID);
            RepoBaseDAO.SaveData(docPage);
        }

		/// <summary>
		/// Saves page fields the caller has already changed, setting the modified time and user
		/// directly on the page.
		/// </summary>
		internal static void ModifyDocPage(DocPage docPage)
		{
			docPage.dpgModified = DateTime.Now;
			docPage.dpgModifiedBy = Globals.loggedUserID;
			RepoBaseDAO.SaveData(docPage);
		}

		/// <summary>
		/// Page numbers are zero-based, so page 0 cannot move up. The page above is shifted down
		/// one slot first, then this page takes its number. For example, moving page 3 up gives the
		/// old page 2 number 3 and this page number 2. If no page exists at the lower number, only
		/// this page is renumbered.
		/// </summary>
		internal static bool MoveDocPageUp(DocPage docPage)
		{
			if ((docPage == null) || (docPage.dpgPageNo == 0))
				return false;
			DocPage other = DocumentDAO.GetDocPageData(docPage.dpgDocID, docPage.dpgPageNo - 1);
			if (other != null)
			{
				other.dpgPageNo++;
				RepoBaseDAO.SaveData(other);
				other = null;
			}
			docPage.dpgPageNo--;
			TableUtils.SetUserTimestamp(docPage, "dpgModified", "dpgModifiedBy", Globals.loggedUserID);
			RepoBaseDAO.SaveData(docPage);
			docPage = null;
			return true;
		}

		/// <summary>
		/// Mirror of MoveDocPageUp. The last page, numbered count - 1, cannot move further. For
		/// example, with 4 pages, page 3 returns false, while page 1 swaps with page 2.
		/// </summary>
		internal static bool MoveDocPageDown(DocPage docPage)
		{
			if (docPage == null)
				return false;
			int iCount = DocumentDAO.GetDocPagesNumber(docPage.dpgDocID);
			if (docPage.dpgPageNo == (iCount - 1))
				return false;
			DocPage other = DocumentDAO.GetDocPageData(docPage.dpgDocID, docPage.dpgPageNo + 1);
			if (other != null)
			{
				other.dpgPageNo--;
				RepoBaseDAO.SaveData(other);
				other = null;
			}
			docPage.dpgPageNo++;
			TableUtils.SetUserTimestamp(docPage, "dpgModified", "dpgModifiedBy", Globals.loggedUserID);
			RepoBaseDAO.SaveData(docPage);
			docPage = null;
			return true;
		}
		
		/// <summary>
		/// Soft-deletes the page: it is marked invalid, stamped as deleted, and its data and text
		/// are cleared before saving. Then every later page is renumbered down by one to close the
		/// gap. The count is read before the page is marked invalid. Renumbering starts from
		/// iPageIndex, not from docPage, so it still runs when docPage is null. For example, with 5
		/// pages, deleting index 1 renumbers pages 2, 3 and 4 to 1, 2 and 3.
		/// </summary>
		internal static void DeleteDocPage(DocPage docPage, long lDocID, int iPageIndex)
		{
			int iCount = DocumentDAO.GetDocPagesNumber(lDocID);
			if (docPage != null)
			{
				docPage.dpgValid = false;
				TableUtils.SetUserTimestamp(docPage, "dpgDeleted", "dpgDeletedBy", Globals.loggedUserID);
				docPage.dpgPageData = null;
				docPage.dpgPageText = null;
				RepoBaseDAO.SaveData(docPage);
			}
			for (int i = iPageIndex + 1; i < iCount; i++)
			{
				DocPage other = DocumentDAO.GetDocPageData(lDocID, i);
				if (other != null)
				{
					other.dpgPageNo--;
					RepoBaseDAO.SaveData(other);
					other = null;
				}
			}
			docPage = null;
		}

		/// <summary>
		/// Removes all pages of the document in one DAO call, recording the logged-in user.
		/// </summary>
		internal static void DeleteDocPages(long lDocID)
		{
			DocumentDAO.DeleteDocPages(lDocID, Globals.loggedUserID);
		}

		/// <summary>
		/// Copies each template page to the new document under the same page number. Each copy gets
		/// a fresh tick-based name that keeps the template page's extension, along with the
		/// template's settings, external name, bytes and text.
		/// </summary>
		internal static void CopyTemplatePages(long lTemplateDocID, Document document)
		{
		  int iNoPages = DocumentDAO.GetDocPagesNumber(lTemplateDocID);
		  for (int iPage = 0; iPage < iNoPages; iPage++)
		  {
			DocPage templPage = DocumentDAO.GetDocPageData(lTemplateDocID, iPage);
			string newName = DateTime.Now.Ticks.ToString() + "." + FileUtils.GetFileExt(templPage.dpgPageName);
			CreateDocData(document.docID, iPage, templPage.dpgSettings, newName, templPage.dpgExternalName, 
                                                        templPage.dpgPageData, templPage.dpgPageText);
		  }
		}
	
		/// <summary>
		/// Copies every note of the template document onto the given document through ClipCopyDS.
		/// </summary>
		internal static void CopyTemplateNotes(long lTemplateDocID, Document document)
		{
		  ArrayList noteList = DocumentDAO.GetDocNotes(lTemplateDocID);
		  for (int i = 0; i < noteList.Count; i++)
			ClipCopyDS.CopyNote((Note)noteList[i], document);
		}

		/// <summary>
		/// Copies every custom data item of the template document onto the given document through
		/// ClipCopyDS.
		/// </summary>
		internal static void CopyTemplateCustomData(long lTemplateDocID, Document document)
		{
		  ArrayList cDataList = DocumentDAO.GetDocCustomData(lTemplateDocID);
		  for (int i = 0; i < cDataList.Count; i++)
			ClipCopyDS.CopyCustomData((CustomData)cDataList[i], document);
		}

		/// <summary>
		/// Copies the custom data defined for a document category onto the document.
		/// CreateDocumentFromFile calls this right after the document is first saved.
		/// </summary>
		internal static void CopyDocCategoryCustomData(long lDocCategoryID, Document document)
		{
		  ArrayList cDataList = DocumentDAO.GetDocCategoryCustomData(lDocCategoryID);
		  for (int i = 0; i < cDataList.Count; i++)
			ClipCopyDS.CopyCustomData((CustomData)cDataList[i], document);
		}

		/// <summary>
		/// Null values are skipped, and an existing key is never overwritten, so the first caller
		/// to write a key wins. For example, if the document's own custom data sets "amount" first,
		/// a parent's "amount" written later is ignored.
		/// </summary>
		private static void SetHashData(Hashtable htData, string sKey, string sValue)
		{
		  if (sValue == null)
			return;
		  if (!htData.ContainsKey(sKey))
			htData[sKey] = sValue;
		}
		
		/// <summary>
		/// Seeds the hash with the document subject and category name. These are written first, so
		/// they take precedence over any custom data that uses the same keys.
		/// </summary>
		private static Hashtable GetDocBaseData(Document document)
		{
		  Hashtable htData = new Hashtable();
		  SetHashData(htData, "doc_subject", document.docSubject);
		  SetHashData(htData, "doc_category", document.documentCategory.dcCategory);
		  return htData;
		}

		/// <summary>
		/// Flattens a list-type custom data item into keys prefixed by its description, e.g.
		/// "items_type" = "list", "items_count" = "2", and "items_color" for a child named "color".
		/// Nested lists and tables have their description rewritten in memory to the qualified
		/// name, such as "items_sub", before recursing, so deeper keys carry the full path.
		/// Children with an empty value are skipped. Values are parsed and reformatted with the
		/// type's format.
		/// </summary>
		private static void GetCustomDataList(CustomData dataParent, Hashtable htData)
		{
		  if (dataParent == null)
			return;
		  ArrayList childrenList = CustomDataDAO.GetCustomDataChildren(dataParent.cdID);
		  SetHashData(htData, dataParent.cdDescr + "_type", "list");
		  SetHashData(htData, dataParent.cdDescr + "_count", childrenList.Count.ToString());
		  foreach (CustomData cdVer in childrenList)
		  {
			CustomDataType cdtVer = cdVer.customDataType;
			if (cdtVer.cdtGenType == CDGenTypes.DG_LIST)
			{
			  cdVer.cdDescr = dataParent.cdDescr + "_" + cdVer.cdDescr;
			  GetCustomDataList(cdVer, htData);
			}
			else if (cdtVer.cdtGenType == CDGenTypes.DG_TABLE)
			{
			  cdVer.cdDescr = dataParent.cdDescr + "_" + cdVer.cdDescr;
			  GetCustomDataTable(cdVer, htData);
			}
			else if ((cdVer.cdValue != null) && (cdVer.cdValue.Length > 0))
			{
			  object oDataValue = CustomDataUtils.ParseObject(cdtVer.cdtGenType, cdtVer.cdtFormat, cdVer.cdValue);
			  SetHashData(htData, dataParent.cdDescr + "_" + cdVer.cdDescr, CustomDataUtils.FormatObject(cdtVer.cdtGenType, cdtVer.cdtFormat, oDataValue));
			}
		  }
		}
		
		/// <summary>
		/// Flattens a table-type item into column and row keys. For a table "orders" with columns
		/// Name and Price and two rows, it writes "orders_column_count" = "2",
		/// "orders_column_1_name" = "Name", "orders_row_count" = "2", and cells such as
		/// "orders_row_2_price". Column and row numbers start at 1. Each row's children are its
		/// cells, and nested lists or tables are qualified with the row prefix before recursing.
		/// </summary>
		private static void GetCustomDataTable(CustomData dataParent, Hashtable htData)
		{
		  if (dataParent == null)
			return;
		  List<CustomDataColumn> columns = CustomDataUtils.ConvSettingsToColumns(dataParent.cdSettings);
		  SetHashData(htData, dataParent.cdDescr + "_type", "table");
		  SetHashData(htData, dataParent.cdDescr + "_column_count", columns.Count.ToString());
		  for (int i = 0; i < columns.Count; i++)
		  {
			CustomDataColumn column = (CustomDataColumn)columns[i];
			SetHashData(htData, dataParent.cdDescr + "_column_" + (i + 1) + "_name", column.Name);
		  }
		  ArrayList childrenList = CustomDataDAO.GetCustomDataChildren(dataParent.cdID);
		  SetHashData(htData, dataParent.cdDescr + "_row_count", childrenList.Count.ToString());
		  int iRowCnt = 1;
		  foreach (CustomData row in childrenList)
		  {
			ArrayList rowChildrenList = CustomDataDAO.GetCustomDataChildren(row.cdID);
			foreach (CustomData cdRowVer in rowChildrenList)
			{
			  CustomDataType cdtVer = cdRowVer.customDataType;
			  if (cdtVer.cdtGenType == CDGenTypes.DG_LIST)
			  {
				cdRowVer.cdDescr = dataParent.cdDescr + "_row_" + iRowCnt + "_" + cdRowVer.cdDescr;
				GetCustomDataList(cdRowVer, htData);
			  }
			  else if (cdtVer.cdtGenType == CDGenTypes.DG_TABLE)
			  {
				cdRowVer.cdDescr = dataParent.cdDescr + "_row_" + iRowCnt + "_" + cdRowVer.cdDescr;
				GetCustomDataTable(cdRowVer, htData);
			  }
			  else if ((cdRowVer.cdValue != null) && (cdRowVer.cdValue.Length > 0))
			  {
				object oDataValue = CustomDataUtils.ParseObject(cdtVer.cdtGenType, cdtVer.cdtFormat, cdRowVer.cdValue);
				SetHashData(htData, dataParent.cdDescr + "_row_" + iRowCnt + "_" + cdRowVer.cdDescr, CustomDataUtils.FormatObject(cdtVer.cdtGenType, cdtVer.cdtFormat, oDataValue));
			  }
			}
			iRowCnt++;
		  }
		}

		/// <summary>
		/// Adds the document's own custom data, after filtering out private or sensitive items for
		/// the parent type. When bIncDataAllowed is set and IncrementDataValue reports a change,
		/// the item is saved, along with its source item if it has one. The hash has already
		/// received the value formatted before the increment.
		/// </summary>
		private static void GetDocCustomData(Document document, Hashtable htData, ObjTypes parentType, bool bIncDataAllowed)
		{
		  ArrayList cDataList = DocumentDAO.GetDocCustomData(document.docID);
		  cDataList = Permissions.FilterPrivSensData(cDataList, "cd", parentType);
		  for (int i = 0; i < cDataList.Count; i++)
		  {
			CustomData cData = (CustomData)cDataList[i];
			CustomDataType cdType = cData.customDataType;
			if (cdType.cdtGenType == CDGenTypes.DG_LIST)
			  GetCustomDataList(cData, htData);
			else if (cdType.cdtGenType == CDGenTypes.DG_TABLE)
			  GetCustomDataTable(cData, htData);
			else if ((cData.cdValue != null) && (cData.cdValue.Length > 0))
			{
			  object oDataValue = CustomDataUtils.ParseObject(cdType.cdtGenType, cdType.cdtFormat, cData.cdValue);
			  SetHashData(htData, cData.cdDescr, CustomDataUtils.FormatObject(cdType.cdtGenType, cdType.cdtFormat, oDataValue));
			}
			if (bIncDataAllowed && cData.IncrementDataValue())
            {
			  BaseDAO.SaveData(cData);
			  if (cData.cdSourceID != null)
              {
			    CustomData cdSource = (CustomData)BaseDAO.GetDataByID(typeof(CustomData), (long)cData.cdSourceID);
			    if ((cdSource != null) && cdSource.IncrementDataValue())
			      BaseDAO.SaveData(cdSource);
              }
            }
		  }
		}
		
		/// <summary>
		/// The relation entity name is derived from the parent's runtime type. For example, a
		/// Contact parent with prefix "ccd" and field "contact" queries ContactCustomData rows
		/// where rel.ccdValid&lt;&gt;0 and rel.contact equals the parent. Only valid top-level
		/// items, those with no cdParentID, are returned. Children come in through the list and
		/// table recursion.
		/// </summary>
		private static void GetDocParentCustomData(string relPrefix, string relParentField, object parent, ObjTypes parentType, Hashtable htData,
                                                                                                                          bool bIncDataAllowed)
		{
		  string parentName = parent.GetType().Name + "CustomData";
		  string query = "select cd from " + parentName + " rel  inner join rel.customData cd" +
						 "  where rel." + relPrefix + "Valid<>0 and rel." + relParentField + "=?" + 
		                 "   and cd.cdValid<>0 and cd.cdParentID is null";
		  ArrayList cDataList = BaseDAO.GetDataList(query, parent, null);
		  cDataList = Permissions.FilterPrivSensData(cDataList, "cd", parentType);
		  for (int i = 0; i < cDataList.Count; i++)
		  {
			CustomData cData = (CustomData)cDataList[i];
			CustomDataType cdType = cData.customDataType;
			if (cdType.cdtGenType == CDGenTypes.DG_LIST)
			  GetCustomDataList(cData, htData);
			else if (cdType.cdtGenType == CDGenTypes.DG_TABLE)
			  GetCustomDataTable(cData, htData);
			else if ((cData.cdValue != null) && (cData.cdValue.Length > 0))
			{
			  object oDataValue = CustomDataUtils.ParseObject(cdType.cdtGenType, cdType.cdtFormat, cData.cdValue);
			  SetHashData(htData, cData.cdDescr, CustomDataUtils.FormatObject(cdType.cdtGenType, cdType.cdtFormat, oDataValue));
			}
			if (bIncDataAllowed && cData.IncrementDataValue())
                BaseDAO.SaveData(cData);
		  }
		}
		
		/// <summary>
		/// Adds the logged-in user's profile fields under "user_" keys. A null user adds nothing.
		/// </summary>
		private static void GetUserData(User user, Hashtable htData)
		{
		  if (user == null)
			return;
		  SetHashData(htData, "user_username", user.usUsername);
		  SetHashData(htData, "user_first_name", user.usFirstName);
		  SetHashData(htData, "user_last_name", user.usLastName);
		  SetHashData(htData, "user_address1", user.usAddress1);
		  SetHashData(htData, "user_address2", user.usAddress2);
		  SetHashData(htData, "user_city", user.usCity);
		  SetHashData(htData, "user_state", user.usState);
		  SetHashData(htData, "user_zip", user.usZIP);
		  SetHashData(htData, "user_phone", user.usPhone);
		  SetHashData(htData, "user_fax", user.usFax);
		  SetHashData(htData, "user_email", user.usEmail);
		  SetHashData(htData, "user_mobile", user.usMobile);
		}

		/// <summary>
		/// Adds nothing if the contact is not accessible under the private/sensitive data rules.
		/// The company type is appended after a space, so "Acme" with type "Ltd" becomes "Acme
		/// Ltd".
		/// </summary>
		private static void GetContactData(Contact contact, Hashtable htData)
		{
		  if (contact == null)
			return;
		  if (!Permissions.IsAccessiblePrivSensData(contact, ObjTypes.UNKNOWN))
			return;
		  SetHashData(htData, "contact_display_name", contact.ToString());
		  SetHashData(htData, "contact_title", contact.coTitle);
		  SetHashData(htData, "contact_first_name", contact.coFirstName);
		  SetHashData(htData, "contact_last_name", contact.coLastName);
		  SetHashData(htData, "contact_job_title", contact.coJobTitle);
		  string sComType = (contact.coCompanyType != null && contact.coCompanyType.Length > 0) ? " " + contact.coCompanyType : "";
		  SetHashData(htData, "contact_company_name", contact.coCompanyName + sComType);
		  SetHashData(htData, "contact_address1", contact.coAddress1);
		  SetHashData(htData, "contact_address2", contact.coAddress2);
		  SetHashData(htData, "contact_city", contact.coCity);
		  SetHashData(htData, "contact_state", contact.coState);
		  SetHashData(htData, "contact_zip", contact.coZIP);
		  SetHashData(htData, "contact_phone", contact.coPhone);
		  SetHashData(htData, "contact_fax", contact.coFax);
		  SetHashData(htData, "contact_email", contact.coEmail);
		  SetHashData(htData, "contact_mobile", contact.coMobile);
		  SetHashData(htData, "contact_home_address1", contact.coHomeAddress1);
		  SetHashData(htData, "contact_home_address2", contact.coHomeAddress2);
		  SetHashData(htData, "contact_home_city", contact.coHomeCity);
		  SetHashData(htData, "contact_home_state", contact.coHomeState);
		  SetHashData(htData, "contact_home_zip", contact.coHomeZIP);
		  SetHashData(htData, "contact_home_phone", contact.coHomePhone);
		  SetHashData(htData, "contact_home_fax", contact.coHomeFax);
		  SetHashData(htData, "contact_home_email", contact.coHomeEmail);
		}

		/// <summary>
		/// The estimated duration is split into whole days and rounded hours. For example, 2.25
		/// gives "2" days and round(0.25 × 24) = "6" hours. A missing current step becomes an empty
		/// string. User IDs are turned into names through CacheDAO.
		/// </summary>
		private static void GetProcessData(Process process, Hashtable htData)
		{
		  if (process == null)
			return;
		  if (!Permissions.IsAccessiblePrivSensData(process, ObjTypes.UNKNOWN))
			return;
		  SetHashData(htData, "process_descr", process.prProcessDesc);
		  SetHashData(htData, "process_importance", ImportanceUtils.GetImpTextByID(process.prImportance));
      SetHashData(htData, "process_priority", process.prPriority.ToString());
      int iDays = (int)process.prEstDays;
      int iHours = (int)Math.Round((double)((process.prEstDays - iDays) * 24f));
      SetHashData(htData, "process_est_days", iDays.ToString());
      SetHashData(htData, "process_est_hours", iHours.ToString());
      SetHashData(htData, "process_due_date", DateUtils.DateToString(process.prDueDate));
		  SetHashData(htData, "process_current_step", process.procStep != null ? process.procStep.ToString() : "");
      SetHashData(htData, "process_started_on", DateUtils.DateToString(process.prStartedOn));
      SetHashData(htData, "process_started_by", CacheDAO.GetUserName(process.prStartedBy));
		  SetHashData(htData, "process_finished_on", DateUtils.DateToString(process.prFinishedOn));
		  SetHashData(htData, "process_finished_by", CacheDAO.GetUserName(process.prFinishedBy));
     }

		/// <summary>
		/// Adds the workflow description, importance text and due days, unless access rules hide
		/// the workflow.
		/// </summary>
		private static void GetWorkflowData(Workflow workflow, Hashtable htData)
		{
		  if (workflow == null)
			return;
		  if (!Permissions.IsAccessiblePrivSensData(workflow, ObjTypes.UNKNOWN))
			return;
		  SetHashData(htData, "workflow_descr", workflow.wfWorkflowDesc);
		  SetHashData(htData, "workflow_importance", ImportanceUtils.GetImpTextByID(workflow.wfImportance));
		  SetHashData(htData, "workflow_due_days", workflow.wfDueDays.ToString());
		}
	
		/// <summary>
		/// Adds the category name and token, unless access rules hide the category.
		/// </summary>
		private static void GetCategoryData(Category category, Hashtable htData)
		{
		  if (category == null)
			return;
		  if (!Permissions.IsAccessiblePrivSensData(category, ObjTypes.UNKNOWN))
			return;
		  SetHashData(htData, "category_descr", category.catCategory);
		  SetHashData(htData, "category_token", category.catToken);
		}

		/// <summary>
		/// Adds subject, location, category name, importance and start/end times. The category is
		/// looked up by ID through CacheDAO.
		/// </summary>
		private static void GetAppointmentData(Appointment appoint, Hashtable htData)
		{
		  if (appoint == null)
			return;
		  if (!Permissions.IsAccessiblePrivSensData(appoint, ObjTypes.UNKNOWN))
			return;
		  SetHashData(htData, "appoint_subject", appoint.apSubject);
		  SetHashData(htData, "appoint_location", appoint.apLocation);
		  SetHashData(htData, "appoint_category", CacheDAO.GetAppointCategoryByID(appoint.apCatID, true).ToString());
		  SetHashData(htData, "appoint_importance", ImportanceUtils.GetImpTextByID(appoint.apImportance));
		  SetHashData(htData, "appoint_start_time", DateUtils.DateTimeToString(appoint.apStartTime));
		  SetHashData(htData, "appoint_end_time", DateUtils.DateTimeToString(appoint.apEndTime));
		}

		/// <summary>
		/// Fill order sets precedence because earlier keys are never overwritten. That order is:
		/// document base fields, document custom data, the document's linked contact, the current
		/// user, then each parent from dataSrc upward. Each parent gets its own security type, adds
		/// its own fields, and then adds its related custom data under the matching relation prefix
		/// and field. A Group contributes nothing but the walk continues past it. Any other type
		/// throws. The loop ends when ParentUtils.GetObjectParent returns null.
		/// </summary>
		internal static Hashtable GetDocumentDataHash(Document document, BaseDS dataSrc, bool bIncDataAllowed)
		{
		  Hashtable htDataHash = GetDocBaseData(document);
		  ObjTypes dsParentType = dataSrc.GetParentType();
		  GetDocCustomData(document, htDataHash, dsParentType, bIncDataAllowed);
		  if (document.contact != null)
		  {
			GetContactData(document.contact, htDataHash);
			GetDocParentCustomData("ccd", "contact", document.contact, ObjTypes.CONTACT, htDataHash, bIncDataAllowed);
		  }
		  GetUserData(CacheDAO.GetUserByID(Globals.loggedUserID), htDataHash);
		  string sCdRelPrefix = null;
		  string sCdParentField = null;
		  object objParent = dataSrc.GetParent();
		  while (objParent != null)
		  {
			dsParentType = Globals.GetDataSecurityType(document, objParent);
			if (objParent is Contact)
			{
			  GetContactData((Contact)objParent, htDataHash);
			  sCdParentField = "contact";
			  sCdRelPrefix = "ccd";
			}
			else if (objParent is Process)
			{
			  GetProcessData((Process)objParent, htDataHash);
			  sCdParentField = "process";
			  sCdRelPrefix = "pcd";
			}
			else if (objParent is Workflow)
			{
			  GetWorkflowData((Workflow)objParent, htDataHash);
			  sCdParentField = "workflow";
			  sCdRelPrefix = "wcd";
			}
			else if (objParent is Category)
			{
			  GetCategoryData((Category)objParent, htDataHash);
			  sCdParentField = "category";
			  sCdRelPrefix = "ccd";
			}
			else if (objParent is Appointment)
			{
			  GetAppointmentData((Appointment)objParent, htDataHash);
			  sCdParentField = "appointment";
			  sCdRelPrefix = "acd";
			}
			else if (objParent is Group)
			{
			  sCdRelPrefix = null;
			}
			else
			  throw new Exception("Unknown parent type: " + objParent.GetType().Name);
			// sCdRelPrefix is set by every branch, and reset to null only for Group, so a Group
			// never reuses the previous parent's query.
			if (sCdRelPrefix != null)
			  GetDocParentCustomData(sCdRelPrefix, sCdParentField, objParent, dsParentType, htDataHash, bIncDataAllowed);
		    objParent = ParentUtils.GetObjectParent(objParent, true);
		  }
		  return htDataHash;
		}
		
		/// <summary>
		/// Adds the caller's documents to alDocs and, if docsData is given, to that folder node.
		/// The folder is named from the caller's text made into a valid file name. With
		/// bOutDocsOnly set, linked documents not marked outgoing are skipped. A Document caller is
		/// added as is, without that check. Only categories, processes and workflows have children.
		/// Each child gets its own ExportDocsData subfolder and is handled by recursion, so the
		/// export tree mirrors the hierarchy.
		/// </summary>
		private static void AddCallerDocuments(object oCaller, bool bInclChildren, bool bOutDocsOnly, ArrayList alDocs, ExportDocsData docsData)
		{
		  IBaseDS docsDS = null;
		  ArrayList alChildren = null;
		  if (oCaller is Category)
		  {
			Category category = (Category)oCaller;
			docsDS = new CategoryDocumentsDS(category);
			if (bInclChildren)
			  alChildren = CacheDAO.GetChildCategories(category);
		  }
		  else if (oCaller is Process)
		  {
			Process process = (Process)oCaller;
			docsDS = new ProcessDocumentsDS(process);
			if (bInclChildren)
			  alChildren = ProcessesDAO.GetDirectSteps(process.prID);
		  }
		  else if (oCaller is Workflow)
		  {
			Workflow workflow = (Workflow)oCaller;
			docsDS = new WorkflowDocumentsDS(workflow);
			if (bInclChildren)
			  alChildren = WorkflowsDAO.GetDirectSteps(workflow.wfID);
		  }
		  else if (oCaller is Contact)
		  {
			Contact contact = (Contact)oCaller;
			docsDS = new ContactDocumentsDS(contact);
		  }
		  else if (oCaller is Document)
		  {
			alDocs.Add((Document)oCaller);
			if (docsData != null)
			  docsData.Documents.Add((Document)oCaller);
		  }
		  else if (oCaller is Appointment)
		  {
			Appointment appoint = (Appointment)oCaller;
			docsDS = new AppointDocumentsDS(appoint);
		  }
		  if (docsDS != null)
		  {
			if (docsData != null)
			  docsData.Folder = FileUtils.GetProperFileName(oCaller.ToString());
			ArrayList alDocLinks = (ArrayList)docsDS.GetDataList(false);
			foreach (Document doc in alDocLinks)
			{
			  if (bOutDocsOnly && !doc.docOutgoing)
				continue;
			  alDocs.Add(doc);
			  if (docsData != null)
				docsData.Documents.Add(doc);
			}
			alDocLinks.Clear();
		  }
		  if (alChildren != null)
		  {
			foreach (object oChild in alChildren)
			{
			  ExportDocsData folderData = null;
			  if (docsData != null)
			  {
				folderData = new ExportDocsData();
				docsData.SubFolders.Add(folderData);
			  }
			  AddCallerDocuments(oChild, bInclChildren, bOutDocsOnly, alDocs, folderData);
			}
		  }
		}

		/// <summary>
		/// Clears any previous folder name, documents and subfolders in docsData before filling it.
		/// A null caller returns an empty list, leaving docsData cleared.
		/// </summary>
		internal static ArrayList GetCallerDocuments(object oCaller, bool bInclChildren, bool bOutDocsOnly, ExportDocsData docsData)
		{
		  ArrayList alDocs = new ArrayList();
		  if (docsData != null)
		  {
			docsData.Folder = string.Empty;
			docsData.Documents.Clear();
			docsData.SubFolders.Clear();
		  }
		  if (oCaller == null)
			return alDocs;
		  AddCallerDocuments(oCaller, bInclChildren, bOutDocsOnly, alDocs, docsData);
		  return alDocs;
		}
		
		/// <summary>
		/// Convenience overload that collects the documents without building an export folder tree.
		/// </summary>
		internal static ArrayList GetCallerDocuments(object oCaller, bool bInclChildren, bool bOutDocsOnly)
		{
		  return GetCallerDocuments(oCaller, bInclChildren, bOutDocsOnly, null);
		}
		
		/// <summary>
		/// Creates and saves a version-1 document named after the file, then gives it page 0. The
		/// document is saved before the category custom data and page are added so that its docID
		/// exists. The private, sensitive and quick-archive flags are read from the parent by
		/// property name. For example, prefix "pr" reads "prPrivate", and only a value equal to
		/// true sets the flag. The chosen category is remembered in client settings.
		/// </summary>
		internal static Document CreateDocumentFromFile(string sDocFileName, DocumentCategory docCat, bool bLinkOnly, 
		                                                                                    object oParent, string sParentPrefix)
		{
		  Document doc = null;
		  doc = new Document();
		  doc.docSubject = FileUtils.GetFileNameForDocs(sDocFileName);
		  doc.documentCategory = DocUtils.GetDocCategoryFromFilename(sDocFileName, docCat);
		  doc.docVersion = 1;
		  ClientSettings.SetClientSetting("docCategory", doc.documentCategory.ToString());
		  doc.docOutgoing = false;
		  doc.docScanned = false;
		  doc.docTemplate = false;
		  doc.docHyperlink = bLinkOnly;
		  doc.docPrivate = true.Equals(TableUtils.GetPropValue(oParent, sParentPrefix + "Private"));
		  doc.docSensData = true.Equals(TableUtils.GetPropValue(oParent, sParentPrefix + "SensData"));
		  doc.docQuickArch = true.Equals(TableUtils.GetPropValue(oParent, sParentPrefix + "QuickArch"));
		  doc.docHasPagesHistory = SharedSettings.GetSharedSettingBool("docHasPagesHistory", false);
		  // The entry form is found by any parent property whose name ends in "EntryFormID". It is
		  // copied only when that property exists and holds a value.
		  string sFormIDPropName = TableUtils.GetPropByNameEnd(oParent.GetType(), "EntryFormID");
		  long? nEntryFormID = sFormIDPropName != null ? (long?)TableUtils.GetPropValue(oParent, sFormIDPropName) : null;
		  if (nEntryFormID != null)
		    doc.docEntryFormID = nEntryFormID;
		  doc.docValid = true;
		  doc.docAdded = DateTime.Now;
		  doc.docAddedBy = Globals.loggedUserID;
		  BaseDAO.SaveData(doc);
		  CopyDocCategoryCustomData(doc.documentCategory.dcID, doc);
		  // A normal document stores the file's bytes and extracted text. A link-only document
		  // stores the path itself as UTF-8 bytes, with text extracted from the file when a
		  // provider succeeds, and the path as the text otherwise.
		  if (!bLinkOnly)
			CreateDocData(doc.docID, 0, "0", sDocFileName, sDocFileName, true);
		  else
		  {
			IDocProvider dp = DocProviderFactory.GetDocProviderForFile(sDocFileName);
			string sDocText = sDocFileName;
			if (dp != null)
			  try
			  {
				dp.InitApplication(sDocFileName);
				sDocText = dp.GetDocumentText(sDocFileName);
			  }
			  catch (Exception ex)
			  {
				Globals.LogError(ex);
			  }
			  finally
			  {
				dp.TermApplication();
			  }
			CreateDocData(doc.docID, 0, "0", null, null, StringUtils.StringToBytesUtf8(sDocFileName), sDocText);
        }
		  // Links the finished document to its parent. A null parent leaves it unlinked.
		  AddDocument(doc, oParent);
		  return doc;
		}

		/// <summary>
		/// Picks the document data source that matches the parent's runtime type. A Group maps to
		/// its templates. Null returns null, and an unsupported type throws.
		/// </summary>
		internal static IBaseDS GetDocumentDataSrc(object oParent)
		{
		  if (oParent == null)
			return null;
		  if (oParent is Category)
			return new CategoryDocumentsDS((Category)oParent);
		  else if (oParent is Process)
			return new ProcessDocumentsDS((Process)oParent);
		  else if (oParent is Workflow)
			return new WorkflowDocumentsDS((Workflow)oParent);
		  else if (oParent is Contact)
			return new ContactDocumentsDS((Contact)oParent);
		  else if (oParent is Appointment)
			return new AppointDocumentsDS((Appointment)oParent);
		  else if (oParent is Group)
			return new GroupTemplatesDS((Group)oParent);
		  else
			throw new Exception("Unknown document parent type: " + oParent.GetType().FullName);
		}
		
		/// <summary>
		/// Dispatches the link to the static AddDocument of the data source matching the parent
		/// type. The type mapping and the null and unknown-type handling are the same as in
		/// GetDocumentDataSrc.
		/// </summary>
		private static object AddDocument(Document data, object oParent)
		{
		  if (oParent == null)
			return null;
		  if (oParent is Category)
			return CategoryDocumentsDS.AddDocument(data, (Category)oParent);
		  else if (oParent is Process)
			return ProcessDocumentsDS.AddDocument(data, (Process)oParent);
		  else if (oParent is Workflow)
			return WorkflowDocumentsDS.AddDocument(data, (Workflow)oParent);
		  else if (oParent is Contact)
			return ContactDocumentsDS.AddDocument(data, (Contact)oParent);
		  else if (oParent is Appointment)
			return AppointDocumentsDS.AddDocument(data, (Appointment)oParent);
		  else if (oParent is Group)
			return GroupTemplatesDS.AddDocument(data, (Group)oParent);
		  else
			throw new Exception("Unknown document parent type: " + oParent.GetType().FullName);
		}
	}
}
