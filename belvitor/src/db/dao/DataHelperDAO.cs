/*
 * Static query helpers that look up the program's records and the link rows joining them, for
 * processes, workflows, categories, users, documents, contacts, appointments and user messages.
 * Most methods hand a model type, a table alias, one or two column names with an ID, and two
 * validity flags to BaseDAO, then return its list or count unchanged. Link tables are read in two
 * steps. A method ending in Rels fetches the link rows for one side's ID, and a matching resolver
 * turns those rows into the objects on the other side, either by reading a property off each row
 * or by one extra query on the collected IDs. A few methods combine these steps to tell whether a
 * document or contact is referenced anywhere, which of a document's links point at valid objects,
 * and which finished processes or messages fall before a cut-off date. No state is kept between
 * calls.
 */
using System;
using System.Collections;
using FirebirdSql.Data.FirebirdClient;

using belvitor.db.model;
using belvitor.gui.tools;
using log4net;

namespace belvitor.db.dao
{
	/// <summary>
	/// some data helper functions
	/// </summary>
	internal class DataHelperDAO
    {

        #region process

        /// <summary>
        /// Counts Process rows through BaseDAO. With bInclSteps false, the prParentID column and
        /// the value 0 form the filter. With it true the column name is null, so only the alias,
        /// the 0 and the two validity flags reach BaseDAO and no prParentID restriction is named.
        /// bGetValid and bGetInvalid are handed on unchanged.
        /// </summary>
        internal static int GetAllProcessesCount(bool bGetValid, bool bGetInvalid, bool bInclSteps)
        {
            return BaseDAO.GetDataCountByField(typeof(Process), "pr", bInclSteps ? null : "prParentID", (long)0, bGetValid, bGetInvalid);
        }

        /// <summary>
        /// Returns the rows behind GetAllProcessesCount; the two calls differ only in the BaseDAO
        /// method. A change to the filter in one should be made in the other so that counts and
        /// lists keep describing the same set.
        /// </summary>
        internal static ArrayList GetAllProcesses(bool bGetValid, bool bGetInvalid, bool bInclSteps)
        {
            return BaseDAO.GetDataListByField(typeof(Process), "pr", bInclSteps ? null : "prParentID", (long)0, bGetValid, bGetInvalid);
        }

        /// <summary>
        /// Top-level processes of one category. The field argument is not a bare column: it carries
        /// the condition prParentID is null ahead of prCatID. Whatever comparison BaseDAO builds
        /// from the field name and lCatID therefore lands on prCatID, while steps, which have a
        /// parent, are left out.
        /// </summary>
        internal static ArrayList GetCategoryProcesses(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Process), "pr", "prParentID is null and prCatID", lCatID, bGetValid, bGetInvalid);
        } 

        /// <summary>
        /// One level of steps only: the Process rows whose prParentID equals lPrID. Steps of steps
        /// need a further call for each returned step.
        /// </summary>
        internal static ArrayList GetProcessDirectSteps(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Process), "pr", "prParentID", lPrID, bGetValid, bGetInvalid);
        } 

        /// <summary>
        /// Finds the Process rows whose prStepID holds lPrStepID. These are processes that point at
        /// this step through that column rather than through prParentID.
        /// </summary>
        internal static ArrayList GetProcessParentsWithCurStep(long lPrStepID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Process), "pr", "prStepID", lPrStepID, bGetValid, bGetInvalid);
        }

        // ProcessContact

        internal static ArrayList GetProcessContactRels(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // Returns the ProcessContact link rows themselves, not contacts. Pass the result to
            // GetProcessContacts to get the Contact objects.
            return BaseDAO.GetDataListByField(typeof(ProcessContact), "pc", "pcPrID", lPrID, bGetValid, bGetInvalid);
        } 

        /// <summary>
        /// Keyed on both sides. The second column/value pair (pcCoID, lCoID) is passed along with
        /// pcPrID, so only links between this one process and this one contact are looked up. An
        /// empty result means no link row matched under the given validity flags.
        /// </summary>
        internal static ArrayList GetProcessContactRels(long lPrID, long lCoID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessContact), "pc", "pcPrID", lPrID, "pcCoID", lCoID, bGetValid, bGetInvalid);
        } 

        /// <summary>
        /// Reverse lookup on the same link table, keyed on pcCoID; its rows feed
        /// GetContactProcesses.
        /// </summary>
        internal static ArrayList GetContactProcessRels(long lCoID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessContact), "pc", "pcCoID", lCoID, bGetValid, bGetInvalid);
        } 

        /// <summary>
        /// Pass in a datalist of process/contact relationships, returns an ArrayList of contact objects 
        /// </summary>
        internal static ArrayList GetProcessContacts(ArrayList alRelData, bool bSortData)
        {
            // Resolves by reading each link row's contact property in GetDataListFromRelDataList.
            // No new query is run, and the returned contacts are not filtered by their own
            // validity; only the flags given when the link rows were fetched applied.
            return GetDataListFromRelDataList(alRelData, "contact", bSortData);
        } 

        /// <summary>
        /// Takes the same kind of ProcessContact rows but reads their process property, so it pairs
        /// with GetContactProcessRels.
        /// </summary>
        internal static ArrayList GetContactProcesses(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "process", bSortData);
        } 

        // ProcessCustomData

        internal static ArrayList GetProcessCustomDataRels(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // ProcessCustomData links are read by pcdPrID here and by pcdCdID below. Both lists
            // feed the property-reading resolvers that follow.
            return BaseDAO.GetDataListByField(typeof(ProcessCustomData), "pcd", "pcdPrID", lPrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCustomDataProcessRels(long lCdID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessCustomData), "pcd", "pcdCdID", lCdID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessCustomData(ArrayList alRelData, bool bSortData)
        {
            // Reads customData from each link row. Repeated objects collapse because the resolver
            // skips objects already in its result.
            return GetDataListFromRelDataList(alRelData, "customData", bSortData);
        } 

        internal static ArrayList GetCustomDataProcesses(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "process", bSortData);
        } 

        // ProcessDocument

        internal static ArrayList GetProcessDocumentRels(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessDocument), "pd", "pdPrID", lPrID, bGetValid, bGetInvalid);
        } 

        /// <summary>
        /// Keyed on pdDocID. IsDocumentReferenced, GetDocumentRestorableRefs and
        /// GetDocumentRestorableObjs all start with this lookup.
        /// </summary>
        internal static ArrayList GetDocumentProcessRels(long lDocID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessDocument), "pd", "pdDocID", lDocID, bGetValid, bGetInvalid);
        }

        internal static ArrayList GetProcessDocuments(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "document", bSortData);
        } 

        internal static ArrayList GetDocumentProcesses(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "process", bSortData);
        } 

        // ProcessNote

        internal static ArrayList GetProcessNoteRels(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // Note links by pnPrID. The note side is read through the note property in
            // GetProcessNotes.
            return BaseDAO.GetDataListByField(typeof(ProcessNote), "pn", "pnPrID", lPrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetNoteProcessRels(long lNtID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessNote), "pn", "pnNtID", lNtID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessNotes(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "note", bSortData);
        } 

        internal static ArrayList GetNoteProcesses(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "process", bSortData);
        } 

        // ProcessToProcess

        internal static ArrayList GetProcessProcessChildRels(long lPr1ID, bool bGetValid, bool bGetInvalid)
        {
            // ProcessToProcess rows where this process is on the ppPr1ID side;
            // GetProcessProcessChildren then reads ppPr2ID from them.
            return BaseDAO.GetDataListByField(typeof(ProcessToProcess), "pp", "ppPr1ID", lPr1ID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessProcessParentRels(long lPr2ID, bool bGetValid, bool bGetInvalid)
        {
            // Opposite direction: rows where the process sits on the ppPr2ID side, resolved
            // through ppPr1ID by GetProcessProcessParents.
            return BaseDAO.GetDataListByField(typeof(ProcessToProcess), "pp", "ppPr2ID", lPr2ID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessProcessChildren(ArrayList alRelData, bool bSortData)
        {
            // Unlike the property-reading resolvers, this overload collects the ppPr2ID values and
            // runs one query against Process on prID. The children come back as rows loaded by
            // that query.
            return GetDataListFromRelDataList(alRelData, "ppPr2ID", "Process", "prID", bSortData);
        } 

        internal static ArrayList GetProcessProcessParents(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "ppPr1ID", "Process", "prID", bSortData);
        } 

        // appointments

        internal static ArrayList GetProcessAppoints(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // Appointments carry their process in apPrID, so they are read straight from
            // Appointment without a link table.
            return BaseDAO.GetDataListByField(typeof(Appointment), "ap", "apPrID", lPrID, bGetValid, bGetInvalid);
        } 

        // ProcessToGroup

        internal static ArrayList GetProcessGroupRels(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // Group links by pgPrID. GetProcessGroups turns them into Group rows by querying grID.
            return BaseDAO.GetDataListByField(typeof(ProcessToGroup), "pg", "pgPrID", lPrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetGroupProcessRels(long lGrID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessToGroup), "pg", "pgGrID", lGrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessGroups(ArrayList alRelData, bool bSortData)
        {
            // Group rows are looked up by the pgGrID values of the links. No validity flags are
            // handed to this second step.
            return GetDataListFromRelDataList(alRelData, "pgGrID", "Group", "grID", bSortData);
        } 

        internal static ArrayList GetGroupProcesses(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "pgPrID", "Process", "prID", bSortData);
        } 

        // ProcessToWorker

        internal static ArrayList GetProcessWorkerRels(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // Worker links reuse contacts: pwCoID names a Contact, which GetProcessWorkers loads
            // by coID.
            return BaseDAO.GetDataListByField(typeof(ProcessToWorker), "pw", "pwPrID", lPrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessWorkerRels(long lPrID, long lCoID, bool bGetValid, bool bGetInvalid)
        {
            // Like the two-key contact lookup above, but on ProcessToWorker with pwPrID and
            // pwCoID.
            return BaseDAO.GetDataListByField(typeof(ProcessToWorker), "pw", "pwPrID", lPrID, "pwCoID", lCoID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkerProcessRels(long lCoID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(ProcessToWorker), "pw", "pwCoID", lCoID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetProcessWorkers(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "pwCoID", "Contact", "coID", bSortData);
        } 

        internal static ArrayList GetWorkerProcesses(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "pwPrID", "Process", "prID", bSortData);
        } 

        // ProcessHistory

        internal static ArrayList GetProcessHistory(long lPrID, bool bGetValid, bool bGetInvalid)
        {
            // History rows point at their process through phPrID. They are returned as they are,
            // with no resolver step.
            return BaseDAO.GetDataListByField(typeof(ProcessHistory), "ph", "phPrID", lPrID, bGetValid, bGetInvalid);
        } 

        #endregion
        #region workflow

        /// <summary>
        /// Workflow counterpart of GetAllProcessesCount: bInclSteps decides whether wfParentID and
        /// 0 are passed or the column name is null.
        /// </summary>
        internal static int GetAllWorkflowsCount(bool bGetValid, bool bGetInvalid, bool bInclSteps)
        {
            return BaseDAO.GetDataCountByField(typeof(Workflow), "wf", bInclSteps ? null : "wfParentID", (long)0, bGetValid, bGetInvalid);
        }

        internal static ArrayList GetAllWorkflows(bool bGetValid, bool bGetInvalid, bool bInclSteps)
        {
            return BaseDAO.GetDataListByField(typeof(Workflow), "wf", bInclSteps ? null : "wfParentID", (long)0, bGetValid, bGetInvalid);
        }

        internal static ArrayList GetCategoryWorkflows(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            // Same embedded condition as GetCategoryProcesses: wfParentID is null is placed ahead
            // of wfCatID in the field argument, so only top-level workflows of the category
            // qualify.
            return BaseDAO.GetDataListByField(typeof(Workflow), "wf", "wfParentID is null and wfCatID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowDirectSteps(long lWfID, bool bGetValid, bool bGetInvalid)
        {
            // Direct children by wfParentID, one level deep.
            return BaseDAO.GetDataListByField(typeof(Workflow), "wf", "wfParentID", lWfID, bGetValid, bGetInvalid);
        } 

        // WorkflowContact

        internal static ArrayList GetWorkflowContactRels(long lWfID, bool bGetValid, bool bGetInvalid)
        {
            // WorkflowContact links by wcWfID; GetWorkflowContacts reads their contact property.
            return BaseDAO.GetDataListByField(typeof(WorkflowContact), "wc", "wcWfID", lWfID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowContactRels(long lWfID, long lCoID, bool bGetValid, bool bGetInvalid)
        {
            // Two-key form, matching both wcWfID and wcCoID, for links between one workflow and
            // one contact.
            return BaseDAO.GetDataListByField(typeof(WorkflowContact), "wc", "wcWfID", lWfID, "wcCoID", lCoID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetContactWorkflowRels(long lCoID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowContact), "wc", "wcCoID", lCoID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowContacts(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "contact", bSortData);
        } 

        internal static ArrayList GetContactWorkflows(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "workflow", bSortData);
        } 

        // WorkflowCustomData

        internal static ArrayList GetWorkflowCustomDataRels(long lWfID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowCustomData), "wcd", "wcdWfID", lWfID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCustomDataWorkflowRels(long lCdID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowCustomData), "wcd", "wcdCdID", lCdID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowCustomData(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "customData", bSortData);
        } 

        internal static ArrayList GetCustomDataWorkflows(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "workflow", bSortData);
        } 

        // WorkflowDocument

        internal static ArrayList GetWorkflowDocumentRels(long lWfID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowDocument), "wd", "wdWfID", lWfID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetDocumentWorkflowRels(long lDocID, bool bGetValid, bool bGetInvalid)
        {
            // Document side of WorkflowDocument, used as the second check of IsDocumentReferenced.
            return BaseDAO.GetDataListByField(typeof(WorkflowDocument), "wd", "wdDocID", lDocID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowDocuments(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "document", bSortData);
        } 

        internal static ArrayList GetDocumentWorkflows(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "workflow", bSortData);
        } 

        // WorkflowNote

        internal static ArrayList GetWorkflowNoteRels(long lWfID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowNote), "wn", "wnWfID", lWfID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetNoteWorkflowRels(long lNtID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowNote), "wn", "wnNtID", lNtID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowNotes(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "note", bSortData);
        } 

        internal static ArrayList GetNoteWorkflows(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "workflow", bSortData);
        } 

        // WorkflowToGroup

        internal static ArrayList GetWorkflowGroupRels(long lWfID, bool bGetValid, bool bGetInvalid)
        {
            // WorkflowToGroup links, resolved either by querying Group on grID or Workflow on
            // wfID.
            return BaseDAO.GetDataListByField(typeof(WorkflowToGroup), "wg", "wgWfID", lWfID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetGroupWorkflowRels(long lGrID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(WorkflowToGroup), "wg", "wgGrID", lGrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetWorkflowGroups(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "wgGrID", "Group", "grID", bSortData);
        } 

        internal static ArrayList GetGroupWorkflows(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "wgWfID", "Workflow", "wfID", bSortData);
        } 

		#endregion
		#region category

        /// <summary>
        /// With a null field name, only the alias, 0 and the validity flags go to BaseDAO. Unlike
        /// GetSubCategories, no parent column is named.
        /// </summary>
        internal static int GetAllCategoriesCount(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataCountByField(typeof(Category), "cat", null, (long)0, bGetValid, bGetInvalid);
        }

        internal static ArrayList GetAllCategories(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Category), "cat", (string)null, (long)0, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetSubCategories(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            // Only the immediate children: rows whose catParentID equals lCatID. Deeper levels
            // need repeated calls.
            return BaseDAO.GetDataListByField(typeof(Category), "cat", "catParentID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryContactRels(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            // CategoryContact links by ccCatID; the two-key overload below adds ccCoID.
            return BaseDAO.GetDataListByField(typeof(CategoryContact), "cc", "ccCatID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryContactRels(long lCatID, long lCoID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryContact), "cc", "ccCatID", lCatID, "ccCoID", lCoID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetContactCategoryRels(long lCoID, bool bGetValid, bool bGetInvalid)
        {
            // Category links of a contact; the fourth check in IsContactReferenced.
            return BaseDAO.GetDataListByField(typeof(CategoryContact), "cc", "ccCoID", lCoID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryContacts(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "contact", bSortData);
        } 

        internal static ArrayList GetContactCategories(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "category", bSortData);
        } 

        // CategoryCustomData

        internal static ArrayList GetCategoryCustomDataRels(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryCustomData), "ccd", "ccdCatID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCustomDataCategoryRels(long lCdID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryCustomData), "ccd", "ccdCdID", lCdID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryCustomData(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "customData", bSortData);
        } 

        internal static ArrayList GetCustomDataCategories(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "category", bSortData);
        } 

        // CategoryDocument

        internal static ArrayList GetCategoryDocumentRels(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryDocument), "cd", "cdCatID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetDocumentCategoryRels(long lDocID, bool bGetValid, bool bGetInvalid)
        {
            // Third check in IsDocumentReferenced, and the third scan in both restorable methods.
            return BaseDAO.GetDataListByField(typeof(CategoryDocument), "cd", "cdDocID", lDocID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryDocuments(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "document", bSortData);
        } 

        internal static ArrayList GetDocumentCategories(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "category", bSortData);
        } 

        // CategoryNote

        internal static ArrayList GetCategoryNoteRels(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryNote), "cn", "cnCatID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetNoteCategoryRels(long lNtID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryNote), "cn", "cnNtID", lNtID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryNotes(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "note", bSortData);
        } 

        internal static ArrayList GetNoteCategories(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "category", bSortData);
        } 

        // CategoryToGroup

        internal static ArrayList GetCategoryGroupRels(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            // CategoryToGroup links, resolved to groups through the grID query and back to
            // categories through catID.
            return BaseDAO.GetDataListByField(typeof(CategoryToGroup), "cg", "cgCatID", lCatID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetGroupCategoryRels(long lGrID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(CategoryToGroup), "cg", "cgGrID", lGrID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetCategoryGroups(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "cgGrID", "Group", "grID", bSortData);
        } 

        internal static ArrayList GetGroupCategories(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "cgCatID", "Category", "catID", bSortData);
        } 

        internal static ArrayList GetCategoryEntryForms(long lCatID, bool bGetValid, bool bGetInvalid)
        {
            // Returns EntryFormToCategory link rows for the category as they are. No resolver in
            // this class turns them into other objects.
            return BaseDAO.GetDataListByField(typeof(EntryFormToCategory), "efc", "efcCatID", lCatID, bGetValid, bGetInvalid);
        }

        #endregion
        #region user

        // UserToGroup

        internal static ArrayList GetUserGroupRels(long lUsID, bool bGetValid, bool bGetInvalid)
        {
            // UserToGroup links by ugUsID. This class offers no resolver for them, so callers read
            // the rows directly.
            return BaseDAO.GetDataListByField(typeof(UserToGroup), "ug", "ugUsID", lUsID, bGetValid, bGetInvalid);
        } 

        internal static ArrayList GetGroupUserRels(long lGrID, bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(UserToGroup), "ug", "ugGrID", lGrID, bGetValid, bGetInvalid);
        }

		#endregion
		#region document

		internal static ArrayList GetDocumentCustomDataRels(long lDocID, bool bGetValid, bool bGetInvalid)
		{
			// DocumentCustomData links by dcdDocID; GetDocumentCustomData reads customData from
			// them.
			return BaseDAO.GetDataListByField(typeof(DocumentCustomData), "dcd", "dcdDocID", lDocID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetCustomDataDocumentRels(long lCdID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(DocumentCustomData), "dcd", "dcdCdID", lCdID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetDocumentCustomData(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "customData", bSortData);
		} 

		internal static ArrayList GetCustomDataDocuments(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "document", bSortData);
		} 

		// DocumentNote

		internal static ArrayList GetDocumentNoteRels(long lDocID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(DocumentNote), "dn", "dnDocID", lDocID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetNoteDocumentRels(long lNtID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(DocumentNote), "dn", "dnNtID", lNtID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetDocumentNotes(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "note", bSortData);
		} 

		internal static ArrayList GetNoteDocuments(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "document", bSortData);
		} 

        // document histories

        internal static ArrayList GetDocumentHistories(long lDocID, bool bGetValid, bool bGetInvalid)
        {
            // History rows of one document by dhDocID, returned without a resolver.
            return BaseDAO.GetDataListByField(typeof(DocumentHistory), "dh", "dhDocID", lDocID, bGetValid, bGetInvalid);
        }

		// DocumentTemplateToGroup

		internal static ArrayList GetDocTemplateGroupRels(long lDocID, bool bGetValid, bool bGetInvalid)
		{
			// DocumentTemplateToGroup links by dtgDocID. This lookup is the last check in
			// IsDocumentReferenced and the last scan in both restorable methods.
			return BaseDAO.GetDataListByField(typeof(DocumentTemplateToGroup), "dtg", "dtgDocID", lDocID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetGroupDocTemplateRels(long lGrID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(DocumentTemplateToGroup), "dtg", "dtgGrID", lGrID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetDocTemplateGroups(ArrayList alRelData, bool bSortData)
		{
			// Reads the group property of each DocumentTemplateToGroup row rather than querying
			// Group by ID.
			return GetDataListFromRelDataList(alRelData, "group", bSortData);
		} 

		internal static ArrayList GetGroupDocTemplates(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "document", bSortData);
		}

        // all documents

        internal static int GetAllDocumentsCount(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataCountByField(typeof(Document), "doc", null, (long)0, bGetValid, bGetInvalid);
        }

        internal static ArrayList GetAllDocuments(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Document), "doc", (string)null, (long)0, bGetValid, bGetInvalid);
        }

        /// <summary>
        /// True as soon as any of six link sources returns a row for the document: process,
        /// workflow, category, contact, appointment or template-group links. Each check is its own
        /// query, and later checks are skipped once one returns rows. The order therefore changes
        /// only how many queries run, not the answer. The validity flags are passed to each link
        /// lookup.
        /// </summary>
        internal static bool IsDocumentReferenced(long lDocID, bool bGetValid, bool bGetInvalid)
        {
            if (GetDocumentProcessRels(lDocID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetDocumentWorkflowRels(lDocID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetDocumentCategoryRels(lDocID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetDocumentContactRels(lDocID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetDocumentAppointRels(lDocID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetDocTemplateGroupRels(lDocID, bGetValid, bGetInvalid).Count > 0)
                return true;
            // Reached only when all six lookups came back empty.
            return false;
        }

        /// <summary>
        /// returns the document's relationships whose linked object is still valid
        /// </summary>
        internal static ArrayList GetDocumentRestorableRefs(long lDocID)
        {
            // Link rows of all six kinds are fetched with both validity flags set. A link is
            // therefore kept or dropped only by the valid flag of the object it points to, never
            // by its own. The result mixes ProcessDocument, WorkflowDocument, CategoryDocument,
            // ContactDocument, AppointmentDocument and DocumentTemplateToGroup rows, so callers
            // must test each element's type.
            ArrayList alRet = new ArrayList();

            foreach (ProcessDocument pd in GetDocumentProcessRels(lDocID, true, true))
            {
                // Example: a document linked to process A, whose prValid is true, and to process
                // B, whose prValid is false, yields only A's link row.
                if (pd.process.prValid)
                    alRet.Add(pd);
            }
            foreach (WorkflowDocument wd in GetDocumentWorkflowRels(lDocID, true, true))
            {
                if (wd.workflow.wfValid)
                    alRet.Add(wd);
            }
            foreach (CategoryDocument cd in GetDocumentCategoryRels(lDocID, true, true))
            {
                if (cd.category.catValid)
                    alRet.Add(cd);
            }
            foreach (ContactDocument cod in GetDocumentContactRels(lDocID, true, true))
            {
                if (cod.contact.coValid)
                    alRet.Add(cod);
            }
            foreach (AppointmentDocument ad in GetDocumentAppointRels(lDocID, true, true))
            {
                if (ad.appointment.apValid)
                    alRet.Add(ad);
            }
            foreach (DocumentTemplateToGroup dtg in GetDocTemplateGroupRels(lDocID, true, true))
            {
                // Template-group links count as restorable when the group's grValid flag is set.
                if (dtg.group.grValid)
                    alRet.Add(dtg);
            }
            return alRet;
        }

        /// <summary>
        /// returns the valid objects linked to the document, optionally only the first one found
        /// </summary>
        internal static ArrayList GetDocumentRestorableObjs(long lDocID, bool bGetValid, bool bGetInvalid, bool bFirstOnly)
        {
            // Unlike GetDocumentRestorableRefs, the validity flags here are the caller's, and the
            // linked objects themselves are returned. An object reached through two links of the
            // same kind is not merged and appears twice.
            ArrayList alRet = new ArrayList();

            foreach (ProcessDocument pd in GetDocumentProcessRels(lDocID, bGetValid, bGetInvalid))
            {
                if (pd.process.prValid)
                    alRet.Add(pd.process);
                // The check sits after the add and inside each loop, so with bFirstOnly an invalid
                // linked object does not end the scan. Example: if the first process link is
                // invalid and the second valid, nothing is added for the first. The second process
                // is then added, and the method returns a one-element list without querying
                // workflow, category, contact, appointment or group links.
                if (bFirstOnly && alRet.Count > 0)
                    return alRet;
            }
            // This query, like each later one, runs only when the earlier loops did not return.
            foreach (WorkflowDocument wd in GetDocumentWorkflowRels(lDocID, bGetValid, bGetInvalid))
            {
                if (wd.workflow.wfValid)
                    alRet.Add(wd.workflow);
                if (bFirstOnly && alRet.Count > 0)
                    return alRet;
            }
            foreach (CategoryDocument cd in GetDocumentCategoryRels(lDocID, bGetValid, bGetInvalid))
            {
                if (cd.category.catValid)
                    alRet.Add(cd.category);
                if (bFirstOnly && alRet.Count > 0)
                    return alRet;
            }
            foreach (ContactDocument cod in GetDocumentContactRels(lDocID, bGetValid, bGetInvalid))
            {
                if (cod.contact.coValid)
                    alRet.Add(cod.contact);
                if (bFirstOnly && alRet.Count > 0)
                    return alRet;
            }
            foreach (AppointmentDocument ad in GetDocumentAppointRels(lDocID, bGetValid, bGetInvalid))
            {
                if (ad.appointment.apValid)
                    alRet.Add(ad.appointment);
                if (bFirstOnly && alRet.Count > 0)
                    return alRet;
            }
            foreach (DocumentTemplateToGroup dtg in GetDocTemplateGroupRels(lDocID, bGetValid, bGetInvalid))
            {
                if (dtg.group.grValid)
                    alRet.Add(dtg.group);
                if (bFirstOnly && alRet.Count > 0)
                    return alRet;
            }
            // Without bFirstOnly, every valid linked object of all six kinds is returned. With it,
            // an empty list means none was found.
            return alRet;
        }

		#endregion
		#region contact

		internal static int GetAllContactsCount(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataCountByField(typeof(Contact), "co", null, (long)0, bGetValid, bGetInvalid);
        }

		internal static ArrayList GetAllContacts(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Contact), "co", (string)null, (long)0, bGetValid, bGetInvalid);
        }

        /// <summary>
        /// Seven lookups, any non-empty one making the contact referenced. They cover process
        /// links, process worker links, workflow links, category links, appointment links,
        /// appointment worker links, and documents that carry the contact.
        /// </summary>
        internal static bool IsContactReferenced(long lCoID, bool bGetValid, bool bGetInvalid)
        {
            if (GetContactProcessRels(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetWorkerProcessRels(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetContactWorkflowRels(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetContactCategoryRels(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetContactAppointRels(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            if (GetWorkerAppointRels(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            // With (long, bool, bool) arguments this binds to the GetContactDocuments overload
            // that queries Document by docCoID, not the one that resolves ContactDocument link
            // rows.
            if (GetContactDocuments(lCoID, bGetValid, bGetInvalid).Count > 0)
                return true;
            return false;
        }

		/// <summary>
		/// Contact rows whose coCoID equals lCoID, one level below the given contact.
		/// </summary>
		internal static ArrayList GetContactChildren(long lCoID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(Contact), "co", "coCoID", lCoID, bGetValid, bGetInvalid);
		} 

		// ContactCustomData

		internal static ArrayList GetContactCustomDataRels(long lCoID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(ContactCustomData), "ccd", "ccdCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetCustomDataContactRels(long lCdID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(ContactCustomData), "ccd", "ccdCdID", lCdID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetContactCustomData(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "customData", bSortData);
		} 

		internal static ArrayList GetCustomDataContacts(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "contact", bSortData);
		} 

		// ContactDocument

		internal static ArrayList GetContactDocumentRels(long lCoID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(ContactDocument), "cd", "cdCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetDocumentContactRels(long lDocID, bool bGetValid, bool bGetInvalid)
		{
			// Fourth check in IsDocumentReferenced and fourth scan in both restorable methods.
			return BaseDAO.GetDataListByField(typeof(ContactDocument), "cd", "cdDocID", lDocID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetContactDocuments(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "document", bSortData);
		} 

        internal static ArrayList GetDocumentContacts(ArrayList alRelData, bool bSortData)
        {
            return GetDataListFromRelDataList(alRelData, "contact", bSortData);
        }
        
        /// <summary>
        /// A second way a document reaches a contact: through the document's own contact property
        /// instead of a ContactDocument link. At most one contact is returned.
        /// </summary>
        internal static ArrayList GetDocumentContacts(long lDocID, bool bGetValid, bool bGetInvalid)
        {
            ArrayList alRet = new ArrayList();
            
            // the document contains a link to the contact
            Document doc = (Document)BaseDAO.GetDataByID(typeof(Document), lDocID);
            // A missing document, or a document without a contact, gives an empty list rather than
            // an error.
            if (doc != null && doc.contact != null)
            {
                // A valid contact is taken only with bGetValid, and an invalid one only with
                // bGetInvalid. Both true takes the contact whatever its flag; both false always
                // returns an empty list.
                if (bGetValid && doc.contact.coValid)
                    alRet.Add(doc.contact);
                else if (bGetInvalid && !doc.contact.coValid)
                    alRet.Add(doc.contact);
            }
            return alRet;
        }

        internal static ArrayList GetContactDocuments(long lCoID, bool bGetValid, bool bGetInvalid)
        {
            // Documents that name the contact in docCoID. The parameter types keep this apart from
            // the ArrayList overload of the same name.
            return BaseDAO.GetDataListByField(typeof(Document), "doc", "docCoID", lCoID, bGetValid, bGetInvalid);
        }

		// ContactNote

		internal static ArrayList GetContactNoteRels(long lCoID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(ContactNote), "cn", "cnCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetNoteContactRels(long lNtID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(ContactNote), "cn", "cnNtID", lNtID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetContactNotes(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "note", bSortData);
		} 

		internal static ArrayList GetNoteContacts(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "contact", bSortData);
		} 

		// ContactToGroup

		internal static ArrayList GetContactGroupRels(long lCatID, bool bGetValid, bool bGetInvalid)
		{
			// The parameter named lCatID is matched against cgCoID, so callers pass a contact ID
			// here.
			return BaseDAO.GetDataListByField(typeof(ContactToGroup), "cg", "cgCoID", lCatID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetGroupContactRels(long lGrID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(ContactToGroup), "cg", "cgGrID", lGrID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetContactGroups(ArrayList alRelData, bool bSortData)
		{
			// Group rows loaded by grID from the cgGrID values. The same ContactToGroup rows give
			// contacts through coID in GetGroupContacts.
			return GetDataListFromRelDataList(alRelData, "cgGrID", "Group", "grID", bSortData);
		} 

		internal static ArrayList GetGroupContacts(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "cgCoID", "Contact", "coID", bSortData);
		}

		#endregion
		#region appointment

        internal static int GetAllAppointsCount(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataCountByField(typeof(Appointment), "ap", null, (long)0, bGetValid, bGetInvalid);
        }

		internal static ArrayList GetAllAppoints(bool bGetValid, bool bGetInvalid)
        {
            return BaseDAO.GetDataListByField(typeof(Appointment), "ap", (string)null, (long)0, bGetValid, bGetInvalid);
        }

		// AppointmentContact

		internal static ArrayList GetAppointContactRels(long lApID, bool bGetValid, bool bGetInvalid)
		{
			// AppointmentContact links by acApID; the next overload narrows them to a single
			// contact with acCoID.
			return BaseDAO.GetDataListByField(typeof(AppointmentContact), "ac", "acApID", lApID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointContactRels(long lApID, long lCoID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentContact), "ac", "acApID", lApID, "acCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetContactAppointRels(long lCoID, bool bGetValid, bool bGetInvalid)
		{
			// Fifth check in IsContactReferenced.
			return BaseDAO.GetDataListByField(typeof(AppointmentContact), "ac", "acCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointContacts(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "contact", bSortData);
		} 

		internal static ArrayList GetContactAppoints(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "appointment", bSortData);
		} 

		// AppointmentCustomData

		internal static ArrayList GetAppointCustomDataRels(long lApID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentCustomData), "acd", "acdApID", lApID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetCustomDataAppointRels(long lCdID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentCustomData), "acd", "acdCdID", lCdID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointCustomData(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "customData", bSortData);
		} 

		internal static ArrayList GetCustomDataAppoints(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "appointment", bSortData);
		} 

		// AppointmentDocument

		internal static ArrayList GetAppointDocumentRels(long lApID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentDocument), "ad", "adApID", lApID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetDocumentAppointRels(long lDocID, bool bGetValid, bool bGetInvalid)
		{
			// Fifth check in IsDocumentReferenced and the fifth scan in both restorable methods.
			return BaseDAO.GetDataListByField(typeof(AppointmentDocument), "ad", "adDocID", lDocID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointDocuments(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "document", bSortData);
		} 

		internal static ArrayList GetDocumentAppoints(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "appointment", bSortData);
		} 

		// AppointmentNote

		internal static ArrayList GetAppointNoteRels(long lApID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentNote), "an", "anApID", lApID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetNoteAppointRels(long lNtID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentNote), "an", "anNtID", lNtID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointNotes(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "note", bSortData);
		} 

		internal static ArrayList GetNoteAppoints(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "appointment", bSortData);
		} 

		// AppointmentToWorker

		internal static ArrayList GetAppointWorkerRels(long lApID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentToWorker), "aw", "awApID", lApID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointWorkerRels(long lApID, long lCoID, bool bGetValid, bool bGetInvalid)
		{
			return BaseDAO.GetDataListByField(typeof(AppointmentToWorker), "aw", "awApID", lApID, "awCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetWorkerAppointRels(long lCoID, bool bGetValid, bool bGetInvalid)
		{
			// Appointment worker links of a contact; the sixth check in IsContactReferenced.
			return BaseDAO.GetDataListByField(typeof(AppointmentToWorker), "aw", "awCoID", lCoID, bGetValid, bGetInvalid);
		} 

		internal static ArrayList GetAppointWorkers(ArrayList alRelData, bool bSortData)
		{
			// Workers are Contact rows loaded by coID from the awCoID values.
			return GetDataListFromRelDataList(alRelData, "awCoID", "Contact", "coID", bSortData);
		} 

		internal static ArrayList GetWorkerAppoints(ArrayList alRelData, bool bSortData)
		{
			return GetDataListFromRelDataList(alRelData, "awApID", "Appointment", "apID", bSortData);
		}

        // AppointmentProcess

        internal static ArrayList GetAppointProcesses(long lApID, bool bGetValid, bool bGetInvalid)
        {
            // The appointment holds its process directly, so it is loaded by ID and its process
            // property is read. The flags filter on prValid in the same way GetDocumentContacts
            // filters on coValid. A missing appointment or process gives an empty list.
            ArrayList alRet = new ArrayList();

            // the appointment contains a link to the process
            Appointment ap = (Appointment)BaseDAO.GetDataByID(typeof(Appointment), lApID);
            if (ap != null && ap.process != null)
            {
                if (bGetValid && ap.process.prValid)
                    alRet.Add(ap.process);
                else if (bGetInvalid && !ap.process.prValid)
                    alRet.Add(ap.process);
            }
            return alRet;
        }

        #endregion
        #region user message

        /// <summary>
        /// Counts messages whose msgSent is earlier than the day after dtBeforeDate, so the given
        /// day itself is included. Example: if dtBeforeDate is the midnight starting a day, the
        /// bound is the next midnight, taking every message of that day. A time of day in
        /// dtBeforeDate shifts the bound by the same amount.
        /// </summary>
        internal static int GetAllMessagesCount(bool bGetValid, bool bGetInvalid, DateTime dtBeforeDate)
        {
            // The ? in the filter is the slot for the date value passed next to it.
            return BaseDAO.GetDataCountByFilter(typeof(UserMessage), "msg", "msgSent<?", dtBeforeDate.AddDays(1), bGetValid, bGetInvalid);
        }

        internal static ArrayList GetAllMessages(bool bGetValid, bool bGetInvalid, DateTime dtBeforeDate)
        { 
			// Same filter and bound as GetAllMessagesCount, returning the rows instead of their
			// number.
			return BaseDAO.GetDataListByFilter(typeof(UserMessage), "msg", "msgSent<?", dtBeforeDate.AddDays(1), bGetValid, bGetInvalid);
        }

		#endregion

        #region process extensions

        /// <summary>
        /// Counts top-level processes whose status is one of the cached finished statuses and whose
        /// prFinishedOn lies before the day after dtBeforeDate.
        /// </summary>
        internal static int GetFinishedProcessesCount(bool bGetValid, bool bGetInvalid, DateTime dtBeforeDate)
        {
            // expensive query here, also used when archiving, hence the count
            ArrayList alStatuses = CacheDAO.GetProcStatusesList(ProcStatusState.FINISHED);
            // With no finished statuses the in-list would be empty, so the count is 0 and no query
            // runs.
            if (alStatuses.Count == 0)
                return 0;
            // The psID values of the cached statuses are joined into the text of the in-list
            // below.
            string sStatuses = StringUtils.ListToString(alStatuses, "psID");

			// don't cleanup processes associated with categories
            string sFilter = "prParentID is null";
			// the relevant process status indicators
			sFilter += " and prPsID in (" + sStatuses + ")";
			// has a completed date
            sFilter += " and prFinishedOn is not null and prFinishedOn<?";

            // Same day-after bound as the message queries: prFinishedOn must be earlier than
            // dtBeforeDate plus one day.
            return BaseDAO.GetDataCountByFilter(typeof(Process), "pr", sFilter, dtBeforeDate.AddDays(1), bGetValid, bGetInvalid);
		}

        /// <summary>
        /// Builds the same filter as GetFinishedProcessesCount, line for line. A change to one must
        /// be copied to the other, or the count will no longer describe this list.
        /// </summary>
        internal static ArrayList GetFinishedProcesses(bool bGetValid, bool bGetInvalid, DateTime dtBeforeDate)
		{
			// expensive query here, also used when archiving, hence the count
			ArrayList alStatuses = CacheDAO.GetProcStatusesList(ProcStatusState.FINISHED);
            // Returns a new empty list rather than null when no finished status exists, so callers
            // can iterate without a null check.
            if (alStatuses.Count == 0)
                return new ArrayList();
            string sStatuses = StringUtils.ListToString(alStatuses, "psID");

            // don't cleanup processes associated with categories
            string sFilter = "prParentID is null";
            // the relevant process status indicators
			sFilter += " and prPsID in (" + sStatuses + ")";
			// has a completed date
            sFilter += " and prFinishedOn is not null and prFinishedOn<?";

            return BaseDAO.GetDataListByFilter(typeof(Process), "pr", sFilter, dtBeforeDate.AddDays(1), bGetValid, bGetInvalid);
		}

        #endregion

        /// <summary>
        /// Resolver for link rows that hold the linked object itself. Each row's property named
        /// sDataFld is read through TableUtils.GetPropValue; nulls are skipped and repeats dropped.
        /// No database query runs, so the result reflects whatever objects the link rows already
        /// carry.
        /// </summary>
        private static ArrayList GetDataListFromRelDataList(ArrayList alRelData, string sDataFld, bool bSortData)
        {
            ArrayList alRet = new ArrayList();
            // A null or empty input gives a new empty list, never null.
            if (alRelData == null || alRelData.Count == 0)
                return alRet;
            foreach (object objRel in alRelData)
            {
                object objData = TableUtils.GetPropValue(objRel, sDataFld);
                // Contains compares with Equals. Three rows yielding c1, c1 and null therefore
                // give [c1]: the null is skipped, and the second c1 is already present.
                if (objData != null && !alRet.Contains(objData))
                    alRet.Add(objData);
            }
            // ArrayList.Sort uses the elements' IComparable implementation and throws if an
            // element does not provide one, so bSortData needs comparable model objects.
            if (bSortData)
                alRet.Sort();
            return alRet;
        }

		/// <summary>
		/// Resolver for link rows that hold only IDs. The sDataIDFld values of all rows are joined,
		/// and one query loads the sDataTable rows whose sDataPK is in that list.
		/// </summary>
		private static ArrayList GetDataListFromRelDataList(ArrayList alRelData, string sDataIDFld,
            string sDataTable, string sDataPK, bool bSortData)
		{
			// Null or empty input returns before any query, so the in-list is never built from
			// nothing.
			if (alRelData == null || alRelData.Count == 0)
				return new ArrayList();
			string sDataIDs = StringUtils.ListToString(alRelData, sDataIDFld);
			// Example: ProcessToWorker rows with pwCoID 4, 9 and 4 give " from Contact where coID
			// in (" plus the joined IDs plus ")". The repeated 4 still yields a single Contact
			// row, since an in-list matches each row once.
			string sReq = " from " + sDataTable + " where " + sDataPK + " in (" + sDataIDs + ")";
			// The validity flags used when the link rows were fetched are not passed on to this
			// query.
			ArrayList alRet = BaseDAO.GetDataList(sReq, null, null);
			// Sorting has the same IComparable requirement as in the other overload; without
			// bSortData the order is whatever BaseDAO returns.
			if (bSortData)
				alRet.Sort();
			return alRet;
		}
	}
}
