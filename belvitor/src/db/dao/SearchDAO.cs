using System;
using System.Collections;
using belvitor.gui.tools;

namespace belvitor.db.dao
{
    /// <summary>
    /// Used to search data in the DB
    /// </summary>
    internal class SearchDAO
    {
        #region Public functions
        /// <summary>
        /// Return an hashtable of name=odbc-object, to filter list by several optional filters
        /// </summary>
        /// <param name="sPrefix">[IN] prefix of filter fields in request</param>
        /// <param name="dtModifiedFrom">[OPT] filter modified date</param>
        /// <param name="dtModifiedTo">[OPT] filter modified date</param>
        internal static Hashtable GetObjectFilters(string sPrefix, DateTime? dtModifiedFrom, DateTime? dtModifiedTo)
        {
            // Stays null when neither date is given, so callers get null rather than an empty
            // table.
            Hashtable htFilters = null;

            // The row date is Modified when set, else Added. Each bound needs two conditions: one
            // applies to Added only when Modified is null, the other applies to Modified only when
            // it is set. Keys are condition text with one ? each, and values are the parameter for
            // it.
            if (dtModifiedFrom != null)
            {
                if (htFilters == null)
                    htFilters = new Hashtable();
                htFilters["(" + sPrefix + "Modified is not null or " + sPrefix + "Added>=?)"] = dtModifiedFrom.Value;
                htFilters["(" + sPrefix + "Modified is null or " + sPrefix + "Modified>=?)"] = dtModifiedFrom.Value;
            }
            if (dtModifiedTo != null)
            {
                if (htFilters == null)
                    htFilters = new Hashtable();
                // Example: a To date of day D at midnight gives the bound < D+1 at midnight, so a
                // row stamped D at 23:59 still matches. Any time part in the To value is kept and
                // shifted as well.
                htFilters["(" + sPrefix + "Modified is not null or " + sPrefix + "Added<?)"] = dtModifiedTo.Value.AddDays(1);   //plus oneDay cause you must filter: modified < day+1 (because after '00h00m00s000ms' precisions id expected data !) 
                htFilters["(" + sPrefix + "Modified is null or " + sPrefix + "Modified<?)"] = dtModifiedTo.Value.AddDays(1);   //plus oneDay cause you must filter: modified < day+1 (because after '00h00m00s000ms' precisions id expected data !) 
            }
            return htFilters;
        }

        /// <summary>
        /// Search custom data of specified SQL request
        /// </summary>
        /// <param name="sWhat">[IN] text to search in DB else empty string ("") if all is wanted</param>
        /// <param name="htFilters">[IN] dates filters or null</param>
        internal static ArrayList SearchCustomData(string sWhat, Hashtable htFilters)
        {
            // Null or empty text becomes a bare '%', which matches every non-null value. Otherwise
            // the text is wrapped for a contains match, and any % or _ the user typed keeps its
            // LIKE meaning.
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sColumns = "cdDescr, cdValue";
            // Two separate queries are appended, so a row matching in both description and value
            // appears twice, and there is no overall order.
            ArrayList alData = BaseDAO.GetDataList(" from CustomData where cdValid<>0 and cdDescr like ? ", sWhat, htFilters, sColumns);
            alData.AddRange(BaseDAO.GetDataList(" from CustomData where cdValid<>0 and cdValue like ? ", sWhat, htFilters, sColumns));

            return alData;
        }

        /// <summary>
        /// Search document pages of specified SQL request
        /// </summary>
        /// <param name="sSearch">[IN] text to search in DB else empty string ("") if all is wanted</param>
        /// <param name="htFilters">[IN] dates filters or null</param>
        /// <param name="lDocCatID">[IN] selected document category ID else 0</param>
        /// <param name="bMarkedOnly">[IN] state whether to bring back marked documents only</param>
        internal static ArrayList SearchDocPages(string sSearch, Hashtable htFilters, long lDocCatID, bool bMarkedOnly)
        {
            string sWhat = (sSearch != null && sSearch.Length > 0) ? ("%" + sSearch + "%") : "%";
            // The category and bookmark filters are applied afterwards in memory, with one
            // document lookup per page.
            ArrayList alData = RepoBaseDAO.GetDataList("from DocPage where dpgValid<>0 and dpgPageText like ? ", sWhat, htFilters, "dpgAdded desc, dpgModified desc");

            if (lDocCatID != 0 || bMarkedOnly)
            {
                // Walking backward keeps the indexes of unvisited items valid after RemoveAt.
                for (int iIx = alData.Count - 1; 0 <= iIx; iIx--)    //more performant for removing items
                {
                    repo.DocPage dp = (repo.DocPage)alData[iIx];
                    model.Document doc = (model.Document)BaseDAO.GetDataByID(typeof(model.Document), dp.dpgDocID);
                    // A page whose document is not found is kept, since neither filter can be
                    // checked.
                    if (doc != null)
                    {
                        if (lDocCatID != 0 && doc.documentCategory.dcID != lDocCatID)
                        {//if user want to filter for specified document category
                            alData.RemoveAt(iIx);   //from the last one
                        }
                        else if (bMarkedOnly && !doc.docBookmark)
                        {//if user want to filter for bookmarked (marked) documents
                            alData.RemoveAt(iIx);   //from the last one
                        }
                    }
                }
            }
            return alData;
        }

        /// <summary>
        /// Search document of specified SQL request
        /// </summary>
        /// <param name="sSearch">[IN] text to search in DB else empty string ("") if all is wanted</param>
        /// <param name="htFilters">[IN] dates filters or null</param>
        /// <param name="lDocCatID">[IN] selected document category ID else 0</param>
        internal static ArrayList SearchDocuments(string sSearch, Hashtable htFilters, long lDocCatID)
        {
            string sWhat = (sSearch != null && sSearch.Length > 0) ? ("%" + sSearch + "%") : "%";
            string sOrder = "docSubject";
            ArrayList alData = null;
            if (lDocCatID != 0)
            {
                // With a category and no text, the LIKE clause is dropped and the category ID
                // becomes the only parameter, so documents with a null subject are included here
                // but not in the LIKE branches. With text, the ID goes into the query text and the
                // pattern is the parameter.
                if (sSearch != null && sSearch.Length > 0)
                {
                    alData = BaseDAO.GetDataList(" from Document where docValid<>0 and docSubject like ? and docDcID=" + lDocCatID + " ", sWhat, htFilters, sOrder);
                }
                else
                {//all text
                    alData = BaseDAO.GetDataList(" from Document where docValid<>0 and docDcID=? ", lDocCatID, htFilters, sOrder);
                }
            }
            else
            {
                // Without a category, empty text gives '%', which returns every valid document
                // that has a non-null subject.
                alData = BaseDAO.GetDataList(" from Document where docValid<>0 and docSubject like ? ", sWhat, htFilters, sOrder);
            }
            return alData;
        }

        /// <summary>
        /// Search notes of specified SQL request
        /// </summary>
        internal static ArrayList SearchNotes(string sWhat, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sOrder = "ntAdded desc, ntModified desc";
            ArrayList alData = BaseDAO.GetDataList(" from Note where ntValid<>0 and ntText like ? ", sWhat, htFilters, sOrder);
            return alData;
        }

        /// <summary>
        /// Search categories of specified SQL request
        /// </summary>
        internal static ArrayList SearchCategories(string sWhat, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sOrder = "catParentID, catCategory";
            ArrayList alData = BaseDAO.GetDataList(" from Category where catValid<>0 and catCategory like ? ", sWhat, htFilters, sOrder);
            return alData;
        }

        /// <summary>
        /// Search processes of specified SQL request
        /// </summary>
        internal static ArrayList SearchProcesses(string sWhat, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sOrder = "prParentID, prProcessDesc";
            ArrayList alData = BaseDAO.GetDataList(" from Process where prValid<>0 and prProcessDesc like ? ", sWhat, htFilters, sOrder);
            return alData;
        }

        /// <summary>
        /// Search workflows of specified SQL request
        /// </summary>
        internal static ArrayList SearchWorkflows(string sWhat, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sOrder = "wfParentID, wfWorkflowDesc";
            ArrayList alData = BaseDAO.GetDataList(" from Workflow where wfValid<>0 and wfWorkflowDesc like ? ", sWhat, htFilters, sOrder);
            return alData;
        }

        /// <summary>
        /// Search contacts of specified SQL request
        /// </summary>
        /// <param name="sWhat">[IN] text to search in DB else empty string ("") if all is wanted</param>
        internal static ArrayList SearchContacts(string sWhat, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sOrder = "coFirstName, coLastName, coCompanyName";
            // Each column is queried on its own and the results are appended. A contact matching
            // in several columns appears once per match, and ordering holds only within each
            // block. Empty text returns each valid contact once for every queried column that is
            // non-null.
            ArrayList alData = BaseDAO.GetDataList(" from Contact where coValid<>0 and coCompanyName like ? ", sWhat, htFilters, sOrder);
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coFirstName like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coLastName like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coJobTitle like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coAddress1 like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coAddress2 like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coCity like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coState like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coZIP like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coPhone like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coFax like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coMobile like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coEmail like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coHomePhone like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coHomeFax like ? ", sWhat, htFilters, sOrder));
            alData.AddRange(BaseDAO.GetDataList(" from Contact where coValid<>0 and coHomeEmail like ? ", sWhat, htFilters, sOrder));
            return alData;
        }

        /// <summary>
        /// Search appointments of specified SQL request
        /// </summary>
        /// <param name="sWhat">[IN] text to search in DB else empty string ("") if all is wanted</param>
        internal static ArrayList SearchAppoints(string sWhat, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            string sOrder = "apSubject, apLocation";
            ArrayList alData = BaseDAO.GetDataList(" from Appointment where apValid<>0 and apSubject like ? ", sWhat, htFilters, sOrder);
            // Same as above for subject and location: an appointment matching in both appears
            // twice.
            alData.AddRange(BaseDAO.GetDataList(" from Appointment where apValid<>0 and apLocation like ? ", sWhat, htFilters, sOrder));
            return alData;
        }

        /// <summary>
        /// Search marked (bookmarked) documents of specified SQL request
        /// </summary>
        /// <param name="bProcessOnly">[IN] specify whether to bring back bookmarked document IN PROCESS only</param>
        /// <param name="bActiveProcOnly">[IN] specify whether to bring back bookmarked document IN ACTIVE PROCESS only (state working, hangout or hangoutdeleg)</param>
        /// <param name="htFilters">[IN] dates filters or null</param>
        /// <param name="lDocCatID">[IN] selected document category ID else 0</param>
        internal static ArrayList SearchMarkedDocuments(bool bProcessOnly, bool bActiveProcOnly, Hashtable htFilters, long lDocCatID)
        {
            ArrayList alData = null;
            // Every branch aliases the document as doc, and this order clause depends on that
            // alias.
            string sOrder = "doc.docAdded desc, doc.docModified desc";

            if (lDocCatID != 0)
            {
                if (bProcessOnly)
                {
                    if (bActiveProcOnly)
                    {
                        // distinct is needed because a document linked to several processes yields
                        // one joined row per link.
                        alData = BaseDAO.GetDataList(" select distinct doc from ProcessDocument pd"
                            + " inner join pd.document doc"
                            + " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 and doc.documentCategory.dcID=?"
                            + "     and pd.process in (select pr from Process pr where pr.prValid<>0 and pr.status.psState in (1,2,4))"      //state working or hangout or hangoutdeleg
                            , lDocCatID, htFilters, sOrder);
                    }
                    else
                    {
                        alData = BaseDAO.GetDataList(" select distinct doc from ProcessDocument pd"
                            + " inner join pd.document doc"
                            + " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 and doc.documentCategory.dcID=? "
                            , lDocCatID, htFilters, sOrder);
                    }
                }
                else
                {
                    // Without the process condition, bookmarked documents are returned whether or
                    // not any process holds them.
                    alData = BaseDAO.GetDataList(" from Document doc where doc.docValid<>0 and doc.docBookmark<>0 and doc.documentCategory.dcID=? ", lDocCatID, htFilters, sOrder);
                }
            }
            else
            {
                if (bProcessOnly)
                {
                    if (bActiveProcOnly)
                    {
                        // This query has no placeholder, so null is passed as the parameter.
                        alData = BaseDAO.GetDataList(" select distinct doc from ProcessDocument pd"
                        + " inner join pd.document doc"
                        + " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0"
                        + "     and pd.process in (select pr from Process pr where pr.prValid<>0 and pr.status.psState in (1,2,4))"      //state working or hangout or hangoutdeleg
                        , null, htFilters, sOrder);
                    }
                    else
                    {
                        alData = BaseDAO.GetDataList(" select distinct doc from ProcessDocument pd"
                            + " inner join pd.document doc"
                            + " where pd.pdValid<>0 and doc.docValid<>0 and doc.docBookmark<>0 "
                            , null, htFilters, sOrder);
                    }
                }
                else
                {
                    alData = BaseDAO.GetDataList(" from Document doc where doc.docValid<>0 and doc.docBookmark<>0 ", null, htFilters, sOrder);
                }
            }
            return alData;
        }

        /// <summary>
        /// Returns messages of the listed types exchanged in either direction between the logged
        /// user and the listed users. Only messages sent from midnight iDaysBack days ago up to
        /// server time are included, ordered by msgSent. sAlUsID and sAlMsgTypes are
        /// comma-separated ID lists pasted into the query.
        /// </summary>
        internal static ArrayList SearchMessages(string sWhat, string sAlUsID, string sAlMsgTypes, int iDaysBack, Hashtable htFilters)
        {
            sWhat = (sWhat != null && sWhat.Length > 0) ? ("%" + sWhat + "%") : "%";
            //-- cannot filter SharedMsg.msgUsID since there is normal and/or dest msgs... 
            if (sAlUsID == null || sAlUsID.Length == 0 || sAlMsgTypes == null || sAlMsgTypes.Length == 0)
            {
                // Missing lists give an empty result instead of an empty in() clause.
                return new ArrayList();
            }
            // Both lists are pasted into the query text, so only digits, commas and blanks are
            // accepted. Anything else yields an empty result.
            if (!IsSafeList(sAlUsID, false) || !IsSafeList(sAlMsgTypes, false))
            {
                return new ArrayList();
            }
            string sHql = (" from UserMessage "
                + " where msgValid<>0 and msgText like ? "
                + "   and ((msgUsID in (@alUsID) and msgSentBy=@loggedUsID) or (msgSentBy in (@alUsID) and msgUsID=@loggedUsID))"
                + "    and msgType in (@alMsgTypes) ")
                .Replace("@alUsID", sAlUsID)
                .Replace("@loggedUsID", Globals.loggedUserID.ToString())
                .Replace("@alMsgTypes", sAlMsgTypes);
            // Cloned so the sent-date bounds do not end up in the caller's table. A caller key
            // with the same text is overwritten here.
            Hashtable htMsgFilters = (htFilters != null ? (Hashtable)htFilters.Clone() : new Hashtable());
            // Example: iDaysBack 0 starts at today's midnight, and 7 starts at midnight seven days
            // earlier. A negative value moves the start into the future.
            htMsgFilters["msgSent>=?"] = DateTime.Today.AddDays(-iDaysBack);
            // The upper bound comes from the server clock, so messages stamped after it are left
            // out.
            htMsgFilters["msgSent<=?"] = BaseDAO.GetServerTime();
            ArrayList alData = BaseDAO.GetDataList(sHql, sWhat, htMsgFilters, "msgSent");
            foreach (model.UserMessage msg in alData)
            {
                // One cache lookup per message fills in the sender for display.
                msg.msgUser = CacheDAO.GetUserByID(msg.msgSentBy);
            }
            return alData;
        }
        #endregion

        /// <summary>
        /// Check that a list pasted into a request holds only list values (digits, commas, blanks and, if allowed, letters and quotes)
        /// </summary>
        private static bool IsSafeList(string sList, bool bAllowText)
        {
            // An empty string returns true, so callers check the length first. Example: "3, 17,42"
            // passes and "3;17" fails.
            foreach (char c in sList)
            {
                if (char.IsDigit(c) || c == ',' || c == ' ')
                    continue;
                if (bAllowText && (char.IsLetter(c) || c == '\''))
                    continue;
                return false;
            }
            return true;
        }
    }
}
