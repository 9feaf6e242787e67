/*
 * Removes records and their links. Owner records (processes, workflows, categories, documents,
 * contacts, appointments, groups, users) are hard-deleted with DeleteData. Link records are only
 * soft-deleted by DeleteRelData, which sets the property named prefix plus "Valid" to false,
 * stamps prefix plus "Deleted" and "DeletedBy" with the logged user, and saves; for example, "pc"
 * sets pcValid, pcDeleted and pcDeletedBy. Each Delete method first handles what hangs off the
 * record: sub-items by recursion, links soft-deleted, unshared custom data and notes hard-deleted,
 * and shared documents hard-deleted only when IsDocumentReferenced reports them unused. The record
 * itself comes last. The Discon methods cut selected links without deleting either side, and two
 * of them do nothing.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using MAPIEx;
using log4net;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Delete data structures
	/// </summary>
	internal class DeleteDS
	{
		/// <summary>
		/// Hard delete of one record, with null ignored. The ID is read by reflection from the
		/// property named by the prefix from ParentUtils plus "ID"; a prefix "pr", for example,
		/// would read prID. The ID is logged with the type name and ToString before BaseDAO deletes
		/// the record.
		/// </summary>
		internal static void DeleteData(object oData)
		{
			if (oData == null)
				return;

			// write to log
			string sParentPrefix = tools.ParentUtils.GetParentPrefix(oData);
			long lDataID = (long)tools.TableUtils.GetPropValue(oData, sParentPrefix + "ID");
			string sMsg = "  Deleting " + oData.GetType().Name + " ID: " + lDataID + ", Name: " + oData.ToString();
			tools.Globals.LogMessage(sMsg);

			// delete data
			belvitor.db.dao.BaseDAO.DeleteData(oData);
		}

		/// <summary>
		/// Soft delete of relational data
		/// </summary>
		internal static void DeleteRelData(object oRelData, string sRelPrefix)
		{
			// invalidate relation
			tools.TableUtils.SetPropValue(oRelData, sRelPrefix + "Valid", false);

			// deleted
			tools.TableUtils.SetUserTimestamp(oRelData, sRelPrefix + "Deleted", sRelPrefix + "DeletedBy", tools.Globals.loggedUserID);

			// save data
			belvitor.db.dao.BaseDAO.SaveData(oRelData);
		}

		/// <summary>
		/// Loads the record by type and ID and hard-deletes it. An ID with no record does nothing.
		/// </summary>
		internal static void DeleteDataByType(Type clsData, long lDataID)
		{
			object oData = belvitor.db.dao.BaseDAO.GetDataByID(clsData, lDataID);
            if (oData != null)
				DeleteData(oData);
		}

		#region delete specific data
		/// <summary>
		/// Deletes a process and everything under it in a fixed order: sub-processes by recursion,
		/// then links and owned data, then the process, its alerts, and finally a deleted-process
		/// entry via SaveProcDeleted, which gets the object after DeleteData has run. Example: for
		/// a process A with one step B, DeleteProcess(B) runs fully, including B's alert removal
		/// and deleted entry, before any of A's links are touched.
		/// </summary>
		internal static void DeleteProcess(belvitor.db.model.Process process)
		{
			// process's sub-processes
			ArrayList alSubProcesses = belvitor.db.dao.DataHelperDAO.GetProcessDirectSteps(process.prID, true, false);
			// The recursion goes depth first, so the deepest steps are removed before their
			// parents.
			foreach (belvitor.db.model.Process subProcess in alSubProcesses)
				DeleteProcess(subProcess); // recursion
			alSubProcesses.Clear(); alSubProcesses = null;
            
			// contacts
			ArrayList alProcessContactRels = belvitor.db.dao.DataHelperDAO.GetProcessContactRels(process.prID, true, false);
			foreach (belvitor.db.model.ProcessContact processContact in alProcessContactRels)
				DeleteRelData(processContact, "pc");

			// custom properties
			ArrayList alProcessCPropRels = belvitor.db.dao.DataHelperDAO.GetProcessCustomDataRels(process.prID, true, false);
			// Custom data belongs to this process alone, so after its link is invalidated the data
			// record is hard-deleted as well.
			foreach (belvitor.db.model.ProcessCustomData processCPropRel in alProcessCPropRels)
			{
				// custom properties are not shared - delete also the data
				DeleteRelData(processCPropRel, "pcd");
				DeleteData(processCPropRel.customData);
			}

			// documents
			ArrayList alProcessDocRels = belvitor.db.dao.DataHelperDAO.GetProcessDocumentRels(process.prID, true, false);
			foreach (belvitor.db.model.ProcessDocument processDocRel in alProcessDocRels)
			{
				// documents can be shared
				DeleteRelData(processDocRel, "pd");
				// The link is soft-deleted before IsDocumentReferenced is asked, and the document
				// is hard-deleted only when that check reports no use. DeleteDocument then also
				// soft-deletes the document's links to every other owner type.
				if (!belvitor.db.dao.DataHelperDAO.IsDocumentReferenced(processDocRel.document.docID, true, false))
					DeleteDocument(processDocRel.document);
			}

			// notes
			ArrayList alProcessNoteRels = belvitor.db.dao.DataHelperDAO.GetProcessNoteRels(process.prID, true, false);
			// Notes follow the same rule as custom data: the link is invalidated, then the note is
			// hard-deleted.
			foreach (belvitor.db.model.ProcessNote processNoteRel in alProcessNoteRels)
			{
				// notes are not shared - delete also the data
				DeleteRelData(processNoteRel, "pn");
				DeleteData(processNoteRel.note);
			}
            
			// child processes
			ArrayList alProcessProcessChildRels = belvitor.db.dao.DataHelperDAO.GetProcessProcessChildRels(process.prID, true, false);
			// Both directions of process-to-process links use the ProcessToProcess type and the
			// "pp" prefix. Only the links are cut here; the related processes stay.
			foreach (belvitor.db.model.ProcessToProcess processProcessChildRel in alProcessProcessChildRels)
				DeleteRelData(processProcessChildRel, "pp");

			// parent processes
			ArrayList alProcessProcessParentRels = belvitor.db.dao.DataHelperDAO.GetProcessProcessParentRels(process.prID, true, false);
			foreach (belvitor.db.model.ProcessToProcess processProcessParentRel in alProcessProcessParentRels)
				DeleteRelData(processProcessParentRel, "pp");

			// appointments
            ArrayList alProcessAppoints = belvitor.db.dao.DataHelperDAO.GetProcessAppoints(process.prID, true, false);
            // DisconAppointProcess does nothing, so linked appointments stay as they are; the loop
            // only shows that choice.
            foreach (belvitor.db.model.Appointment appoint in alProcessAppoints)
                DisconAppointProcess(appoint);

			// groups process rels
			ArrayList alprGroupRels = belvitor.db.dao.DataHelperDAO.GetProcessGroupRels(process.prID, true, false);
			// Group and worker links are invalidated, and the groups and worker contacts remain.
			foreach (belvitor.db.model.ProcessToGroup processGroupRel in alprGroupRels)
				DeleteRelData(processGroupRel, "pg");

			// workers process rels
			ArrayList alprWorkerRels = belvitor.db.dao.DataHelperDAO.GetProcessWorkerRels(process.prID, true, false);
			foreach (belvitor.db.model.ProcessToWorker processWorkerRel in alprWorkerRels)
				DeleteRelData(processWorkerRel, "pw");

			// process history
			ArrayList alprHistory = belvitor.db.dao.DataHelperDAO.GetProcessHistory(process.prID, true, false);
			// History rows are hard-deleted through DeleteData, and each one is logged.
			foreach (belvitor.db.model.ProcessHistory hist in alprHistory)
				DeleteData(hist);

			// delete process
			DeleteData(process);

			// delete alerts
			tools.MessageUtils.DeleteProcessAlerts(process);

			// save to processDeleted
			tools.ProcHistoryUtils.SaveProcDeleted(process);
		}

		/// <summary>
		/// Mirrors DeleteProcess for workflows, with fewer link kinds: sub-workflows by recursion,
		/// then contacts, custom data, documents, notes and groups. Unlike processes, no history,
		/// alerts or deleted entry are handled.
		/// </summary>
		internal static void DeleteWorkflow(belvitor.db.model.Workflow workflow)
		{
			// workflow's sub-processes
			ArrayList alSubWorkflows = belvitor.db.dao.DataHelperDAO.GetWorkflowDirectSteps(workflow.wfID, true, false);
			foreach (belvitor.db.model.Workflow subWork in alSubWorkflows)
				DeleteWorkflow(subWork); // recursion
			alSubWorkflows.Clear(); alSubWorkflows = null;

			// contacts
			ArrayList alWorkflowContactRels = belvitor.db.dao.DataHelperDAO.GetWorkflowContactRels(workflow.wfID, true, false);
			foreach (belvitor.db.model.WorkflowContact processContact in alWorkflowContactRels)
				DeleteRelData(processContact, "wc");

			// custom data
			ArrayList alWorkflowCDataRels = belvitor.db.dao.DataHelperDAO.GetWorkflowCustomDataRels(workflow.wfID, true, false);
			foreach (belvitor.db.model.WorkflowCustomData wfCDataRel in alWorkflowCDataRels)
			{
				// custom data are not shared - delete also the data
				DeleteRelData(wfCDataRel, "wcd");
				DeleteData(wfCDataRel.customData);
			}

			// documents
			ArrayList alWorkflowDocRels = belvitor.db.dao.DataHelperDAO.GetWorkflowDocumentRels(workflow.wfID, true, false);
			foreach (belvitor.db.model.WorkflowDocument wfDocRel in alWorkflowDocRels)
			{
				// documents can be shared
				DeleteRelData(wfDocRel, "wd");
				// Same shared-document rule as in DeleteProcess.
				if (!belvitor.db.dao.DataHelperDAO.IsDocumentReferenced(wfDocRel.document.docID, true, false))
					DeleteDocument(wfDocRel.document);
			}

			// notes
			ArrayList alWorkflowNoteRels = belvitor.db.dao.DataHelperDAO.GetWorkflowNoteRels(workflow.wfID, true, false);
			foreach (belvitor.db.model.WorkflowNote wfNoteRel in alWorkflowNoteRels)
			{
				// notes are not shared - delete also the data
				DeleteRelData(wfNoteRel, "wn");
				DeleteData(wfNoteRel.note);
			}

			// groups workflow rels
			ArrayList alwfGroupRels = belvitor.db.dao.DataHelperDAO.GetWorkflowGroupRels(workflow.wfID, true, false);
			// Workflow-group links are invalidated, and the groups remain.
			foreach (belvitor.db.model.WorkflowToGroup workflowGroupRel in alwfGroupRels)
				DeleteRelData(workflowGroupRel, "wg");

			// delete workflow
			DeleteData(workflow);
		}

		/// <summary>
		/// Only a category with a null catParentID, the root, is refused, with a localized message.
		/// The check runs before anything is changed.
		/// </summary>
		internal static void DeleteCategory(belvitor.db.model.Category category)
		{
			// can't delete root
			if (category.catParentID == null)
				throw new Exception(tools.LangUtils.GetResString("categoryCannotDeleteRoot"));

			// category's sub-categories
			ArrayList alSubCategories = belvitor.db.dao.DataHelperDAO.GetSubCategories(category.catID, true, false);
			// Subcategories are removed by recursion before this category's own links.
			foreach (belvitor.db.model.Category subcat in alSubCategories)
				DeleteCategory(subcat); // recursion
			alSubCategories.Clear(); alSubCategories = null;

			// contacts
			ArrayList alCategoryContactRels = belvitor.db.dao.DataHelperDAO.GetCategoryContactRels(category.catID, true, false);
			// Contact links are cut, but the contacts themselves are kept.
			foreach (belvitor.db.model.CategoryContact categoryContact in alCategoryContactRels)
				DeleteRelData(categoryContact, "cc");

			// custom properties
			ArrayList alCategoryCPropRels = belvitor.db.dao.DataHelperDAO.GetCategoryCustomDataRels(category.catID, true, false);
			foreach (belvitor.db.model.CategoryCustomData categoryCPropRel in alCategoryCPropRels)
			{
				// custom properties are not shared - delete also the data
				DeleteRelData(categoryCPropRel, "ccd");
				DeleteData(categoryCPropRel.customData);
			}

			// documents
			ArrayList alCategoryDocRels = belvitor.db.dao.DataHelperDAO.GetCategoryDocumentRels(category.catID, true, false);
			foreach (belvitor.db.model.CategoryDocument categoryDocRel in alCategoryDocRels)
			{
				// documents can be shared
				DeleteRelData(categoryDocRel, "cd");
				// Same shared-document rule: the document is hard-deleted only once no longer
				// referenced.
				if (!belvitor.db.dao.DataHelperDAO.IsDocumentReferenced(categoryDocRel.document.docID, true, false))
					DeleteDocument(categoryDocRel.document);
			}

			// notes
			ArrayList alCategoryNoteRels = belvitor.db.dao.DataHelperDAO.GetCategoryNoteRels(category.catID, true, false);
			foreach (belvitor.db.model.CategoryNote categoryNoteRel in alCategoryNoteRels)
			{
				// notes are not shared - delete also the data
				DeleteRelData(categoryNoteRel, "cn");
				DeleteData(categoryNoteRel.note);
			}

			// groups category rels
			ArrayList alcatGroupRels = belvitor.db.dao.DataHelperDAO.GetCategoryGroupRels(category.catID, true, false);
			foreach (belvitor.db.model.CategoryToGroup categoryGroupRel in alcatGroupRels)
				DeleteRelData(categoryGroupRel, "cg");

			// processes
			ArrayList alCategoryProcesses = belvitor.db.dao.DataHelperDAO.GetCategoryProcesses(category.catID, true, false);
			// Processes and workflows filed in the category are fully deleted through
			// DeleteProcess and DeleteWorkflow, not just unlinked. So deleting a category removes
			// each returned process with its sub-processes, here and, by recursion, in every
			// subcategory.
			foreach (belvitor.db.model.Process process in alCategoryProcesses)
				DeleteProcess(process);
			alCategoryProcesses = null;

			// workflows
			ArrayList alCategoryWorkflows = belvitor.db.dao.DataHelperDAO.GetCategoryWorkflows(category.catID, true, false);
			// Workflows come after the processes, and only then is the category itself deleted.
			foreach (belvitor.db.model.Workflow wf in alCategoryWorkflows)
				DeleteWorkflow(wf);
			alCategoryWorkflows = null;

			// delete category
			DeleteData(category);
		}

		/// <summary>
		/// Deletes the document database items (relation tables and standard tables must be deleted separately)
		/// </summary>
		/// <param name="document"></param>
		internal static void DeleteDocument(belvitor.db.model.Document document)
		{
			// delete document pages
			ArrayList alDocPages = belvitor.db.dao.RepoHelperDAO.GetDocPages(document.docID, true, false);
			// Pages live in the repository and go through RepoHelperDAO and RepoBaseDAO. Each
			// page's history rows are deleted before the page itself.
			foreach (belvitor.db.repo.DocPage docPage in alDocPages)
			{
				// delete doc page history first
				ArrayList alDocPageHist = belvitor.db.dao.RepoHelperDAO.GetDocPageHistory(docPage.dpgID, true, false);
				foreach (belvitor.db.repo.DocPageHistory docPageHist in alDocPageHist)
					belvitor.db.dao.RepoBaseDAO.DeleteData(docPageHist);

				// delete doc page
				belvitor.db.dao.RepoBaseDAO.DeleteData(docPage);
			}

			// custom properties
			ArrayList alDocumentCPropRels = belvitor.db.dao.DataHelperDAO.GetDocumentCustomDataRels(document.docID, true, false);
			// The document's custom data and notes are its own, so they are hard-deleted after
			// their links are invalidated.
			foreach (belvitor.db.model.DocumentCustomData documentCPropRel in alDocumentCPropRels)
			{
				// custom properties are not shared - delete also the data
				DeleteRelData(documentCPropRel, "dcd");
				DeleteData(documentCPropRel.customData);
			}

			// notes
			ArrayList alDocumentNoteRels = belvitor.db.dao.DataHelperDAO.GetDocumentNoteRels(document.docID, true, false);
			foreach (belvitor.db.model.DocumentNote documentNoteRel in alDocumentNoteRels)
			{
				// notes are not shared - delete also the data
				DeleteRelData(documentNoteRel, "dn");
				DeleteData(documentNoteRel.note);
			}

            // delete history
            ArrayList alDocumentHistory = belvitor.db.dao.DataHelperDAO.GetDocumentHistories(document.docID, true, false);
            foreach (belvitor.db.model.DocumentHistory rec in alDocumentHistory)
                DeleteData(rec);

			// relations to processes
			ArrayList alDocProcessRels = belvitor.db.dao.DataHelperDAO.GetDocumentProcessRels(document.docID, true, false);
			// Links from every owner type are soft-deleted here as well: processes, workflows,
			// categories, contacts, appointments and template groups.
			foreach (belvitor.db.model.ProcessDocument docProcess in alDocProcessRels)
				DeleteRelData(docProcess, "pd");

			// relations to workflows
			ArrayList alDocWfRels = belvitor.db.dao.DataHelperDAO.GetDocumentWorkflowRels(document.docID, true, false);
			foreach (belvitor.db.model.WorkflowDocument docWf in alDocWfRels)
				DeleteRelData(docWf, "wd");

			// relations to categories
			ArrayList alDocCategoryRels = belvitor.db.dao.DataHelperDAO.GetDocumentCategoryRels(document.docID, true, false);
			foreach (belvitor.db.model.CategoryDocument docCat in alDocCategoryRels)
				DeleteRelData(docCat, "cd");

			// relations to contacts
			ArrayList alDocContactRels = belvitor.db.dao.DataHelperDAO.GetDocumentContactRels(document.docID, true, false);
			// ContactDocument shares the "cd" prefix with CategoryDocument. DeleteRelData builds
			// property names only from the prefix, so both types must carry cdValid, cdDeleted and
			// cdDeletedBy.
			foreach (belvitor.db.model.ContactDocument docCon in alDocContactRels)
				DeleteRelData(docCon, "cd");

			// relations to appointments
			ArrayList alDocAppointRels = belvitor.db.dao.DataHelperDAO.GetDocumentAppointRels(document.docID, true, false);
			foreach (belvitor.db.model.AppointmentDocument docApp in alDocAppointRels)
				DeleteRelData(docApp, "ad");

			// relations to doc templates
			ArrayList alDocTemplateGroupRels = belvitor.db.dao.DataHelperDAO.GetDocTemplateGroupRels(document.docID, true, false);
			// Template-group links are looked up by the document's own ID, so a document used as a
			// template also loses its group assignments.
			foreach (belvitor.db.model.DocumentTemplateToGroup docTemplateGroup in alDocTemplateGroupRels)
				DeleteRelData(docTemplateGroup, "dtg");

			// delete document data
			DeleteData(document);
		}

		internal static void DeleteContact(belvitor.db.model.Contact contact)
		{
			// sub-contacts
			ArrayList alSubcontacts = belvitor.db.dao.DataHelperDAO.GetContactChildren(contact.coID, true, false);
			// Child contacts are kept: before anything else, each has parentContact cleared and is
			// saved, so none points at the removed contact.
			foreach (belvitor.db.model.Contact subcontact in alSubcontacts)
			{
				subcontact.parentContact = null;
				belvitor.db.dao.BaseDAO.SaveData(subcontact);
			}
			alSubcontacts.Clear(); alSubcontacts = null;

			// custom properties
			ArrayList alContactCPropRels = belvitor.db.dao.DataHelperDAO.GetContactCustomDataRels(contact.coID, true, false);
			foreach (belvitor.db.model.ContactCustomData contactCPropRel in alContactCPropRels)
			{
				// custom properties are not shared - delete also the data
				DeleteRelData(contactCPropRel, "ccd");
				DeleteData(contactCPropRel.customData);
			}

			// documents
			ArrayList alContactDocRels = belvitor.db.dao.DataHelperDAO.GetContactDocumentRels(contact.coID, true, false);
			foreach (belvitor.db.model.ContactDocument contactDocRel in alContactDocRels)
			{
				// documents can be shared
				DeleteRelData(contactDocRel, "cd");
				// Same shared-document rule: the link goes first, and the document is deleted only
				// when unreferenced.
				if (!belvitor.db.dao.DataHelperDAO.IsDocumentReferenced(contactDocRel.document.docID, true, false))
					DeleteDocument(contactDocRel.document);
			}

			// notes
			ArrayList alContactNoteRels = belvitor.db.dao.DataHelperDAO.GetContactNoteRels(contact.coID, true, false);
			foreach (belvitor.db.model.ContactNote contactNoteRel in alContactNoteRels)
			{
				// notes are not shared - delete also the data
				DeleteRelData(contactNoteRel, "cn");
				DeleteData(contactNoteRel.note);
			}

			// groups contact rels
			ArrayList alcoGroupRels = belvitor.db.dao.DataHelperDAO.GetContactGroupRels(contact.coID, true, false);
			foreach (belvitor.db.model.ContactToGroup contactGroupRel in alcoGroupRels)
				DeleteRelData(contactGroupRel, "cg");

			// categories contact rels
			ArrayList alcoCategoryRels = belvitor.db.dao.DataHelperDAO.GetContactCategoryRels(contact.coID, true, false);
			foreach (belvitor.db.model.CategoryContact categoryContactRel in alcoCategoryRels)
				DeleteRelData(categoryContactRel, "cc");

            // processes contact rels
            ArrayList alprContactRels = belvitor.db.dao.DataHelperDAO.GetContactProcessRels(contact.coID, true, false);
            foreach (belvitor.db.model.ProcessContact processContactRel in alprContactRels)
                DeleteRelData(processContactRel, "pc");

			// workers process rels
			ArrayList alprWorkerRels = belvitor.db.dao.DataHelperDAO.GetWorkerProcessRels(contact.coID, true, false);
			foreach (belvitor.db.model.ProcessToWorker processWorkerRel in alprWorkerRels)
				DeleteRelData(processWorkerRel, "pw");

            // workflows contact rels
            ArrayList alwfContactRels = belvitor.db.dao.DataHelperDAO.GetContactWorkflowRels(contact.coID, true, false);
            foreach (belvitor.db.model.WorkflowContact workflowContactRel in alwfContactRels)
                DeleteRelData(workflowContactRel, "wc");

            // appointments contact rels
            ArrayList alapContactRels = belvitor.db.dao.DataHelperDAO.GetContactAppointRels(contact.coID, true, false);
            foreach (belvitor.db.model.AppointmentContact appointContactRel in alapContactRels)
                DeleteRelData(appointContactRel, "ac");

			// workers appoint rels
			ArrayList alapWorkerRels = belvitor.db.dao.DataHelperDAO.GetWorkerAppointRels(contact.coID, true, false);
			foreach (belvitor.db.model.AppointmentToWorker appointWorkerRel in alapWorkerRels)
				DeleteRelData(appointWorkerRel, "aw");

			// disconnect documents - do nothing
			ArrayList alDocuments = belvitor.db.dao.DataHelperDAO.GetContactDocuments(contact.coID, true, false);
			foreach (belvitor.db.model.Document document in alDocuments)
				DisconDocumentContact(document);

			// delete contact data
			DeleteData(contact);
		}

		/// <summary>
		/// Same pattern without recursion: contacts, custom data, shared documents, notes and
		/// worker links, then the appointment itself. Process links are not touched here.
		/// </summary>
		internal static void DeleteAppointment(belvitor.db.model.Appointment appoint)
		{
			// contacts
			ArrayList alAppointContactRels = belvitor.db.dao.DataHelperDAO.GetAppointContactRels(appoint.apID, true, false);
			foreach (belvitor.db.model.AppointmentContact appointContact in alAppointContactRels)
				DeleteRelData(appointContact, "ac");

			// custom properties
			ArrayList alAppointCPropRels = belvitor.db.dao.DataHelperDAO.GetAppointCustomDataRels(appoint.apID, true, false);
			foreach (belvitor.db.model.AppointmentCustomData appointCPropRel in alAppointCPropRels)
			{
				// custom properties are not shared - delete also the data
				DeleteRelData(appointCPropRel, "acd");
				DeleteData(appointCPropRel.customData);
			}

			// documents
			ArrayList alAppointDocRels = belvitor.db.dao.DataHelperDAO.GetAppointDocumentRels(appoint.apID, true, false);
			foreach (belvitor.db.model.AppointmentDocument appointDocRel in alAppointDocRels)
			{
				// documents can be shared
				DeleteRelData(appointDocRel, "ad");
				// The link goes before the reference check, as in DeleteProcess.
				if (!belvitor.db.dao.DataHelperDAO.IsDocumentReferenced(appointDocRel.document.docID, true, false))
					DeleteDocument(appointDocRel.document);
			}

			// notes
			ArrayList alAppointNoteRels = belvitor.db.dao.DataHelperDAO.GetAppointNoteRels(appoint.apID, true, false);
			foreach (belvitor.db.model.AppointmentNote appointNoteRel in alAppointNoteRels)
			{
				// notes are not shared - delete also the data
				DeleteRelData(appointNoteRel, "an");
				DeleteData(appointNoteRel.note);
			}

			// workers appoint rels
			ArrayList alapWorkerRels = belvitor.db.dao.DataHelperDAO.GetAppointWorkerRels(appoint.apID, true, false);
			// Worker links go last, just before the appointment itself is deleted.
			foreach (belvitor.db.model.AppointmentToWorker appointWorkerRel in alapWorkerRels)
				DeleteRelData(appointWorkerRel, "aw");
			
			// delete appoint data
			DeleteData(appoint);
		}

		/// <summary>
		/// A group's links to users, categories, contacts, processes and workflows are only
		/// soft-deleted, so none of those records is removed. Template documents are the exception
		/// and are hard-deleted once unreferenced.
		/// </summary>
		internal static void DeleteGroup(belvitor.db.model.Group group)
		{
			// users
			ArrayList alUsers = belvitor.db.dao.DataHelperDAO.GetGroupUserRels(group.grID, true, false);
			foreach (belvitor.db.model.UserToGroup userGroupRel in alUsers)
				DeleteRelData(userGroupRel, "ug");

			// categories
			ArrayList alCategories = belvitor.db.dao.DataHelperDAO.GetGroupCategoryRels(group.grID, true, false);
			foreach (belvitor.db.model.CategoryToGroup categoryGroupRel in alCategories)
				DeleteRelData(categoryGroupRel, "cg");

			// contacts
			ArrayList alContacts = belvitor.db.dao.DataHelperDAO.GetGroupContactRels(group.grID, true, false);
			foreach (belvitor.db.model.ContactToGroup contactGroupRel in alContacts)
				DeleteRelData(contactGroupRel, "cg");

			// processes
			ArrayList alProcesses = belvitor.db.dao.DataHelperDAO.GetGroupProcessRels(group.grID, true, false);
			foreach (belvitor.db.model.ProcessToGroup processGroupRel in alProcesses)
				DeleteRelData(processGroupRel, "pg");
			
			// workflows
			ArrayList alWorkflows = belvitor.db.dao.DataHelperDAO.GetGroupWorkflowRels(group.grID, true, false);
			foreach (belvitor.db.model.WorkflowToGroup workflowGroupRel in alWorkflows)
				DeleteRelData(workflowGroupRel, "wg");
			
			// document templates
			ArrayList alDocTemplates = belvitor.db.dao.DataHelperDAO.GetGroupDocTemplateRels(group.grID, true, false);
			foreach (belvitor.db.model.DocumentTemplateToGroup docTemplateGroup in alDocTemplates)
			{
				// soft delete relation
				DeleteRelData(docTemplateGroup, "dtg");

				// delete doc template if not referenced
				if (!belvitor.db.dao.DataHelperDAO.IsDocumentReferenced(docTemplateGroup.document.docID, true, false))
					DeleteDocument(docTemplateGroup.document);
			}

			// delete group data
			DeleteData(group);
		}

		/// <summary>
		/// Only user-group links are soft-deleted before the user is hard-deleted.
		/// </summary>
		internal static void DeleteUser(belvitor.db.model.User user)
		{
			// groups
			ArrayList alGroups = belvitor.db.dao.DataHelperDAO.GetUserGroupRels(user.usID, true, false);
			foreach (belvitor.db.model.UserToGroup userGroupRel in alGroups)
				DeleteRelData(userGroupRel, "ug");
			
			DeleteData(user);
		}
		#endregion

		#region disconnect specific data
		/// <summary>
		/// Invalidates every category-contact link between the two records; if none is found,
		/// nothing changes.
		/// </summary>
		internal static void DisconCategoryContact(belvitor.db.model.Category category, belvitor.db.model.Contact contact)
		{
			// disconnect category from the contact
			ArrayList alCategoryContactRels = belvitor.db.dao.DataHelperDAO.GetCategoryContactRels(category.catID, contact.coID, true, false);
			foreach (belvitor.db.model.CategoryContact categoryContactRel in alCategoryContactRels)
				DeleteRelData(categoryContactRel, "cc");
		}

        /// <summary>
        /// Disconnects the process-contact connection (in processContact)
        /// it also disconnects every attempts
        /// </summary>
        /// <param name="process"></param>
        /// <param name="contact"></param>
        /// <param name="bDisconWorker"></param>
        /// <param name="bDisconContact"></param>
		internal static void DisconProcessContact(belvitor.db.model.Process process, belvitor.db.model.Contact contact, bool bDisconWorker, bool bDisconContact)
		{
			// workers
			if (bDisconWorker)
			{
				// bDisconWorker cuts the worker links between the process and the contact, and
				// bDisconContact cuts the plain contact links. With both false the call does
				// nothing.
				ArrayList alprWorkerRels = belvitor.db.dao.DataHelperDAO.GetProcessWorkerRels(process.prID, contact.coID, true, false);
				foreach (belvitor.db.model.ProcessToWorker processWorkerRel in alprWorkerRels)
					DeleteRelData(processWorkerRel, "pw");
			}

			// contacts
			if (bDisconContact)
			{
				ArrayList alProcessContactRels = belvitor.db.dao.DataHelperDAO.GetProcessContactRels(process.prID, contact.coID, true, false);
				foreach (belvitor.db.model.ProcessContact processContactRel in alProcessContactRels)
					DeleteRelData(processContactRel, "pc");
			}
		}

		/// <summary>
		/// Invalidates all workflow-contact links between the two records.
		/// </summary>
		internal static void DisconWorkflowContact(belvitor.db.model.Workflow workflow, belvitor.db.model.Contact contact)
		{
			// disconnect workflow from the contact
			ArrayList alWorkflowContactRels = belvitor.db.dao.DataHelperDAO.GetWorkflowContactRels(workflow.wfID, contact.coID, true, false);
			foreach (belvitor.db.model.WorkflowContact workflowContactRel in alWorkflowContactRels)
				DeleteRelData(workflowContactRel, "wc");
		}

        /// <summary>
        /// Disconnects the appointment-contact connection (in appointContact)
        /// it also disconnects every attempts
        /// </summary>
        /// <param name="appoint"></param>
        /// <param name="contact"></param>
        /// <param name="bDisconWorker"></param>
        /// <param name="bDisconContact"></param>
		internal static void DisconAppointContact(belvitor.db.model.Appointment appoint, belvitor.db.model.Contact contact, bool bDisconWorker, bool bDisconContact)
		{
			// workers
			if (bDisconWorker)
			{
				// Same two switches as DisconProcessContact, applied to AppointmentToWorker and
				// AppointmentContact links.
				ArrayList alapWorkerRels = belvitor.db.dao.DataHelperDAO.GetAppointWorkerRels(appoint.apID, contact.coID, true, false);
				foreach (belvitor.db.model.AppointmentToWorker appointWorkerRel in alapWorkerRels)
					DeleteRelData(appointWorkerRel, "aw");
			}

			// contacts
			if (bDisconContact)
			{
				ArrayList alAppointContactRels = belvitor.db.dao.DataHelperDAO.GetAppointContactRels(appoint.apID, contact.coID, true, false);
				foreach (belvitor.db.model.AppointmentContact appointContactRel in alAppointContactRels)
					DeleteRelData(appointContactRel, "ac");
			}
		}

		/// <summary>
		/// Disconnects the document from contact if the contact is deleted (nothing happens in this case)
		/// </summary>
		/// <param name="doc"></param>
		internal static void DisconDocumentContact(belvitor.db.model.Document doc)
		{
			// this method does nothing but it is here for representing that
			// document-contact connection isn't dependent
		}

		/// <summary>
		/// Disconnect an appointment from all of its processes (nothing happens in this case)
		/// </summary>
		/// <param name="appoint"></param>
		internal static void DisconAppointProcess(belvitor.db.model.Appointment appoint)
		{
			// this method does nothing but it is here for representing that
			// appointment-process connection isn't dependent
		}
		#endregion
	}
}
