/*
 * Deletes database records for processes, workflows, categories, documents, contacts, appointments
 * and messages, along with the relation rows, custom data, notes, histories and pages that hang
 * off them. Each specialized purge method asks DataHelperDAO or RepoHelperDAO for the dependent
 * rows and removes link rows through PurgeRelData and owned objects through PurgeData. Where
 * another record only points at the one being purged, the reference is nulled and saved through a
 * Clear method instead of being deleted. Tree-shaped data such as process steps, workflow steps
 * and sub-categories is purged depth first. The master record is deleted last, after everything
 * pointing at it is gone.
 */
using System;
using System.Collections;

using belvitor.db.model;
using belvitor.db.dao;
using belvitor.db.repo;
using belvitor.gui.tools;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Holds no fields, so the methods share no state; the only required order is the one inside
	/// each purge method.
	/// </summary>
	internal class PurgeDS
	{
		/// <summary>
		/// Deletes just the given object through BaseDAO after logging its type, id and ToString
		/// text; nothing related is cascaded, so callers must clear dependents first. A null
		/// argument returns without logging or deleting.
		/// </summary>
		internal static void PurgeData(object oData)
		{
			if (oData == null)
				return;

			// The key property name is built from the object's prefix plus "ID"; for example, a
			// prefix of "pr" would read the property "prID".
			string sPID = ParentUtils.GetParentPrefix(oData);
			// Unboxing to long throws InvalidCastException if the key property holds any other
			// boxed type, for example an int, so this only works for long keys.
			long id = (long)TableUtils.GetPropValue(oData, sPID + "ID");
			string sMsg = "  Purging " + oData.GetType().Name + " ID: " + id + ", Name: " + oData.ToString();
			Globals.LogMessage(sMsg);

			/* Delete only self */
			BaseDAO.PurgeData(oData);
		}
		/// <summary>
		/// Deletes a link row through BaseDAO.PurgeDataObj, without the log line that PurgeData
		/// writes.
		/// </summary>
		internal static void PurgeRelData(object oRelData, string sRelPrefix)
		{
			BaseDAO.PurgeDataObj(oRelData);
		}
		/// <summary>
		/// Loads the record by type and id first; if nothing is found, nothing is logged or
		/// deleted.
		/// </summary>
		internal static void PurgeDataByType(Type clsData, long lDataID)
		{
			object oData = BaseDAO.GetDataByID(clsData, lDataID);
			if (oData != null)
				PurgeData(oData);
		}

		/* Specialized Purge functions for each structure */
		internal static void PurgeProcess(Process process)
		{

			/* Purge sub-steps recursively */
			ArrayList parItems = DataHelperDAO.GetProcessDirectSteps(process.prID, true, true);
			// Each sub-step is purged completely, including its own steps, before any of this
			// process's relations are touched, so the recursion removes the deepest steps first.
			foreach (Process subProc in parItems)
			{
				PurgeProcess(subProc);
			}
			parItems.Clear();
			parItems = null;
			
			{

				/* Clear contact relations */
				ArrayList relItems = DataHelperDAO.GetProcessContactRels(process.prID, true, true);
				foreach (ProcessContact link in relItems)
				{
					PurgeRelData(link, "pc");
				}

				/* Clear custon data relations */
				relItems = DataHelperDAO.GetProcessCustomDataRels(process.prID, true, true);
				// Walks the list backwards so that RemoveAt(i) only shifts entries already
				// visited. Entries whose custom data has a parent id are purged in this pass and
				// taken out of the list; the loop below then handles the rest. For example, with
				// [A (no parent), B (parent set)], B is purged and removed at index 1, and A is
				// purged afterwards.
				for (int i = relItems.Count - 1; i >= 0; i--)
				{
					ProcessCustomData link = (ProcessCustomData)relItems[i];
					if (link.customData.cdParentID != null)
					{
						PurgeRelData(link, "pcd");
						PurgeData(link.customData);
						relItems.RemoveAt(i);
					}
				}
				foreach (ProcessCustomData link in relItems)
				{
					PurgeRelData(link, "pcd");
					PurgeData(link.customData);
				}

				/* Clear document relations */
				relItems = DataHelperDAO.GetProcessDocumentRels(process.prID, true, true);
				foreach (ProcessDocument link in relItems)
				{
					PurgeRelData(link, "pd");
					// The link is deleted before the check, so this link no longer counts as a
					// reference; the document itself is purged only when the check reports no
					// remaining reference, otherwise it stays for its other owners.
					if (!DataHelperDAO.IsDocumentReferenced(link.document.docID, true, false))
						PurgeDocument(link.document);
				}

				/* Clear note relations */
				relItems = DataHelperDAO.GetProcessNoteRels(process.prID, true, true);
				foreach (ProcessNote link in relItems)
				{
					PurgeRelData(link, "pn");
					PurgeData(link.note);
				}

				/* Clear child process relations */
				relItems = DataHelperDAO.GetProcessProcessChildRels(process.prID, true, true);
				foreach (ProcessToProcess link in relItems)
				{
					PurgeRelData(link, "pp");
				}
    
				/* Clear parent process relations */
				relItems = DataHelperDAO.GetProcessProcessParentRels(process.prID, true, true);
				foreach (ProcessToProcess link in relItems)
				{
					PurgeRelData(link, "pp");
				}

				/* Clear appointment relations */
				ArrayList links = DataHelperDAO.GetProcessAppoints(process.prID, true, true);
				// Appointments survive the purge; only their process reference is nulled and
				// saved, so they no longer point at a deleted row.
				foreach (Appointment appoint in links)
				{
					ClearAppointProcess(appoint);
				}

				/* Clear group relations */
				relItems = DataHelperDAO.GetProcessGroupRels(process.prID, true, true);
				foreach (ProcessToGroup link in relItems)
				{
					PurgeRelData(link, "pg");
				}
				/* Clear worker relations */
				relItems = DataHelperDAO.GetProcessWorkerRels(process.prID, true, true);
				foreach (ProcessToWorker link in relItems)
				{
					PurgeRelData(link, "pw");
				}

				/* Clear process histories */
				links = DataHelperDAO.GetProcessHistory(process.prID, true, true);
				// History entries are owned by the process and are deleted outright, not unlinked.
				foreach (ProcessHistory history in links)
				{
					PurgeData(history);
				}

				/* Clear parent processes' step */
				relItems = DataHelperDAO.GetProcessParentsWithCurStep(process.prID, true, true);
				// Any parent process whose current step is this process gets that step cleared and
				// saved before the process row is removed.
				foreach (Process parProc in relItems)
				{
					ClearProcessCurStep(parProc);
				}

				/* Finally, purge the process itself */
				PurgeData(process);
			}
		}

		/// <summary>
		/// Follows the same depth-first pattern as PurgeProcess: sub-steps first, then contact,
		/// custom data, document, note and group links, then the workflow itself. It clears no
		/// appointment, worker, history or current-step references.
		/// </summary>
		internal static void PurgeWorkflow(Workflow workflow)
		{
			/* Purge sub-steps recursively */
			ArrayList parItems = DataHelperDAO.GetWorkflowDirectSteps(workflow.wfID, true, true);
			foreach (Workflow subWorkflow in parItems)
			{
				PurgeWorkflow(subWorkflow);
			}
			parItems.Clear();
			parItems = null;
			
			{
				/* Clear contact relations */
				ArrayList relItems = DataHelperDAO.GetWorkflowContactRels(workflow.wfID, true, true);
				foreach (WorkflowContact link in relItems)
				{
					PurgeRelData(link, "wc");
				}

				/* Clear custon data relations */
				relItems = DataHelperDAO.GetWorkflowCustomDataRels(workflow.wfID, true, true);
				for (int i = relItems.Count - 1; i >= 0; i--)
				{
					WorkflowCustomData link = (WorkflowCustomData)relItems[i];
					// Same two-pass ordering as in PurgeProcess: custom data with a parent id is
					// deleted in the backward pass, and the rest afterwards.
					if (link.customData.cdParentID != null)
					{
						PurgeRelData(link, "wcd");
						PurgeData(link.customData);
						relItems.RemoveAt(i);
					}
				}
				foreach (WorkflowCustomData link in relItems)
				{
					PurgeRelData(link, "wcd");
					PurgeData(link.customData);
				}

				/* Clear document relations */
				relItems = DataHelperDAO.GetWorkflowDocumentRels(workflow.wfID, true, true);
				foreach (WorkflowDocument link in relItems)
				{
					PurgeRelData(link, "wd");

					// The document is kept while any other relation still references it.
					if (!DataHelperDAO.IsDocumentReferenced(link.document.docID, true, false))
						PurgeDocument(link.document);
				}

				/* Clear note relations */
				relItems = DataHelperDAO.GetWorkflowNoteRels(workflow.wfID, true, true);
				foreach (WorkflowNote link in relItems)
				{
					PurgeRelData(link, "wn");
					PurgeData(link.note);
				}

				/* Clear group relations */
				relItems = DataHelperDAO.GetWorkflowGroupRels(workflow.wfID, true, true);
				foreach (WorkflowToGroup link in relItems)
				{
					PurgeRelData(link, "wg");
				}

				/* Finally, purge the workflow itself */
				PurgeData(workflow);
			}
		}

		internal static void PurgeCategory(Category category)
		{
			// A category without a parent is refused with a localized message before anything is
			// deleted. Sub-categories reached by the recursion below have a parent, so they pass
			// this check.
			if(category.catParentID == null)
				throw new Exception(LangUtils.GetResString("categoryCannotDeleteRoot"));

			/* Delete sub-categories recursively */
			ArrayList parItems = DataHelperDAO.GetSubCategories(category.catID, true, true);
			foreach (Category cat in parItems)
			{
				// Each sub-category is purged completely, including its own processes and
				// workflows, before this category's links are cleared.
				PurgeCategory(cat);
			}
			parItems.Clear();
			parItems = null;
			{

				/* Clear contact relations */
				ArrayList relItems = DataHelperDAO.GetCategoryContactRels(category.catID, true, true);
				foreach (CategoryContact link in relItems)
				{
					PurgeRelData(link, "cc");
				}

				/* Clear custon data relations */
				relItems = DataHelperDAO.GetCategoryCustomDataRels(category.catID, true, true);
				for (int i = relItems.Count - 1; i >= 0; i--)
				{
					CategoryCustomData link = (CategoryCustomData)relItems[i];
					if (link.customData.cdParentID != null)
					{
						PurgeRelData(link, "ccd");
						PurgeData(link.customData);
						relItems.RemoveAt(i);
					}
				}
				foreach (CategoryCustomData link in relItems)
				{
					PurgeRelData(link, "ccd");
					PurgeData(link.customData);
				}

				/* Clear document relations */
				relItems = DataHelperDAO.GetCategoryDocumentRels(category.catID, true, true);
				foreach (CategoryDocument link in relItems)
				{
					PurgeRelData(link, "cd");

					if (!DataHelperDAO.IsDocumentReferenced(link.document.docID, true, false))
						PurgeDocument(link.document);
				}

				/* Clear note relations */
				relItems = DataHelperDAO.GetCategoryNoteRels(category.catID, true, true);
				foreach (CategoryNote link in relItems)
				{
					PurgeRelData(link, "cn");
					PurgeData(link.note);
				}
    
				/* Clear group relations */
				relItems = DataHelperDAO.GetCategoryGroupRels(category.catID, true, true);
				foreach (CategoryToGroup link in relItems)
				{
					PurgeRelData(link, "cg");
				}

				/* Clear Process relations */
				ArrayList links = DataHelperDAO.GetCategoryProcesses(category.catID, true, true);
				// Processes in the category are fully purged with their steps and relations, not
				// just unlinked, so purging a category can remove a large subtree.
				foreach (Process process in links)
				{
					PurgeProcess(process);
				}

				/* Clear Workflow relations */
				links = DataHelperDAO.GetCategoryWorkflows(category.catID, true, true);
				foreach (Workflow workflow in links)
				{
					PurgeWorkflow(workflow);
				}

				/* Clear Entry Form relations */
				links = DataHelperDAO.GetCategoryEntryForms(category.catID, true, true);
				// Entry form links are deleted through PurgeData, so each one is logged, unlike
				// links removed through PurgeRelData.
				foreach (EntryFormToCategory link in links)
				{
					PurgeData(link);
				}

				/* Finally, purge the category itself */
				PurgeData(category);
			}
		}

		internal static void PurgeDocument(Document document)
		{
			// Pages are removed through the repository DAO, each page's history entries before the
			// page itself.
			ArrayList links = RepoHelperDAO.GetDocPages(document.docID, true, true);
			foreach(DocPage page in links)
			{
				ArrayList pgHists = RepoHelperDAO.GetDocPageHistory(page.dpgID, true, true);
				foreach(DocPageHistory pgHist in pgHists)
				{
					RepoBaseDAO.PurgeData(pgHist);
				}

				RepoBaseDAO.PurgeData(page);
			}

			{
				/* Clear custon data relations */
				ArrayList relItems = DataHelperDAO.GetDocumentCustomDataRels(document.docID, true, true);
				// Same backward two-pass ordering as the other custom data loops: entries with a
				// parent id go first.
				for (int i = relItems.Count - 1; i >= 0; i--)
				{
					DocumentCustomData link = (DocumentCustomData)relItems[i];
					if (link.customData.cdParentID != null)
					{
						PurgeRelData(link, "dcd");
						PurgeData(link.customData);
						relItems.RemoveAt(i);
					}
				}
				foreach (DocumentCustomData link in relItems)
				{
					PurgeRelData(link, "dcd");
					PurgeData(link.customData);
				}

				/* Clear note relations */
				relItems = DataHelperDAO.GetDocumentNoteRels(document.docID, true, true);
				foreach (DocumentNote link in relItems)
				{
					PurgeRelData(link, "dn");
					PurgeData(link.note);
				}

				/* Clear document histories */
				links = DataHelperDAO.GetDocumentHistories(document.docID, true, true);
				// History rows belong to the document and are deleted outright.
				foreach (DocumentHistory link in links)
				{
					PurgeData(link);
				}

				/* Clear process relations */
				relItems = DataHelperDAO.GetDocumentProcessRels(document.docID, true, true);
				// Links from processes, workflows, categories, contacts, appointments and template
				// groups are removed so no relation row is left pointing at the deleted document.
				foreach (ProcessDocument link in relItems)
				{
					PurgeRelData(link, "pd");
				}

				/* Clear workflow relations */
				relItems = DataHelperDAO.GetDocumentWorkflowRels(document.docID, true, true);
				foreach (WorkflowDocument link in relItems)
				{
					PurgeRelData(link, "wd");
				}

				/* Clear category relations */
				relItems = DataHelperDAO.GetDocumentCategoryRels(document.docID, true, true);
				foreach (CategoryDocument link in relItems)
				{
					PurgeRelData(link, "cd");
				}

				/* Clear contact relations */
				relItems = DataHelperDAO.GetDocumentContactRels(document.docID, true, true);
				foreach (ContactDocument link in relItems)
				{
					PurgeRelData(link, "cd");
				}

				/* Clear appointment relations */
				relItems = DataHelperDAO.GetDocumentAppointRels(document.docID, true, true);
				foreach (AppointmentDocument link in relItems)
				{
					PurgeRelData(link, "ad");
				}

				/* Clear Document Template groups */
				relItems = DataHelperDAO.GetDocTemplateGroupRels(document.docID, true, true);
				foreach (DocumentTemplateToGroup link in relItems)
				{
					PurgeRelData(link, "dtg");
				}

				/* Finally, purge the document itself */
				PurgeData(document);
			}
		}


		/// <summary>
		/// Child contacts are kept: each one loses its parent reference and is saved, instead of
		/// being purged recursively.
		/// </summary>
		internal static void PurgeContact(Contact contact)
		{
			/* Clear children */
			ArrayList parItems = DataHelperDAO.GetContactChildren(contact.coID, true, true);
			foreach (Contact child in parItems)
			{
				child.parentContact = null;
				BaseDAO.SaveData(child);
			}
			parItems.Clear();
			parItems = null;
			
			{

				/* Clear custon data relations */
				ArrayList relItems = DataHelperDAO.GetContactCustomDataRels(contact.coID, true, true);
				for (int i = relItems.Count - 1; i >= 0; i--)
				{
					ContactCustomData link = (ContactCustomData)relItems[i];
					if (link.customData.cdParentID != null)
					{
						// Same backward two-pass ordering as the other custom data loops.
						PurgeRelData(link, "ccd");
						PurgeData(link.customData);
						relItems.RemoveAt(i);
					}
				}
				foreach (ContactCustomData link in relItems)
				{
					PurgeRelData(link, "ccd");
					PurgeData(link.customData);
				}

				/* Clear document relations */
				relItems = DataHelperDAO.GetContactDocumentRels(contact.coID, true, true);
				foreach (ContactDocument link in relItems)
				{
					PurgeRelData(link, "cd");

					// The contact link is removed first; the document is purged only when nothing
					// else still references it.
					if (!DataHelperDAO.IsDocumentReferenced(link.document.docID, true, false))
						PurgeDocument(link.document);
				}

				/* Clear note relations */
				relItems = DataHelperDAO.GetContactNoteRels(contact.coID, true, true);
				foreach (ContactNote link in relItems)
				{
					PurgeRelData(link, "cn");
					PurgeData(link.note);
				}

				/* Clear group relations */
				relItems = DataHelperDAO.GetContactGroupRels(contact.coID, true, true);
				foreach (ContactToGroup link in relItems)
				{
					PurgeRelData(link, "cg");
				}

				/* Clear category relations */
				relItems = DataHelperDAO.GetContactCategoryRels(contact.coID, true, true);
				foreach (CategoryContact link in relItems)
				{
					PurgeRelData(link, "cc");
				}

				/* Clear process relations */
				relItems = DataHelperDAO.GetContactProcessRels(contact.coID, true, true);
				foreach (ProcessContact link in relItems)
				{
					PurgeRelData(link, "pc");
				}
				// The contact's id is also looked up as a worker id, so its process worker links
				// are removed as well.
				relItems = DataHelperDAO.GetWorkerProcessRels(contact.coID, true, true);
				foreach (ProcessToWorker link in relItems)
				{
					PurgeRelData(link, "pw");
				}
    
				/* Clear workflow relations */
				relItems = DataHelperDAO.GetContactWorkflowRels(contact.coID, true, true);
				foreach (WorkflowContact link in relItems)
				{
					PurgeRelData(link, "wc");
				}

				/* Clear appointment relations */
				relItems = DataHelperDAO.GetContactAppointRels(contact.coID, true, true);
				foreach (AppointmentContact link in relItems)
				{
					PurgeRelData(link, "ac");
				}
				// As with processes, appointment worker links for this contact are removed
				// alongside its ordinary appointment links.
				relItems = DataHelperDAO.GetWorkerAppointRels(contact.coID, true, true);
				foreach (AppointmentToWorker link in relItems)
				{
					PurgeRelData(link, "aw");
				}

				/* Clear document relations */
				ArrayList links = DataHelperDAO.GetContactDocuments(contact.coID, true, true);
				// Documents whose contact field points at this contact are kept and only have that
				// field nulled and saved.
				foreach (Document document in links)
				{
					ClearDocumentContact(document);
				}

				/* Finally, purge the contact itself */
				PurgeData(contact);
			}
		}

		/// <summary>
		/// Appointments have no sub-items, so there is no recursion; links and owned data are
		/// removed, then the appointment.
		/// </summary>
		internal static void PurgeAppointment(Appointment appoint)
		{

			/* Clear contact relations */
			ArrayList relItems = DataHelperDAO.GetAppointContactRels(appoint.apID, true, true);
			foreach (AppointmentContact link in relItems)
			{
				PurgeRelData(link, "ac");
			}

			/* Clear custon data relations */
			relItems = DataHelperDAO.GetAppointCustomDataRels(appoint.apID, true, true);
			for (int i = relItems.Count - 1; i >= 0; i--)
			{
				AppointmentCustomData link = (AppointmentCustomData)relItems[i];
				// Same backward two-pass ordering: custom data with a parent id is purged before
				// the rest.
				if (link.customData.cdParentID != null)
				{
					PurgeRelData(link, "acd");
					PurgeData(link.customData);
					relItems.RemoveAt(i);
				}
			}
			foreach (AppointmentCustomData link in relItems)
			{
				PurgeRelData(link, "acd");
				PurgeData(link.customData);
			}

			/* Clear document relations */
			relItems = DataHelperDAO.GetAppointDocumentRels(appoint.apID, true, true);
			foreach (AppointmentDocument link in relItems)
			{
				PurgeRelData(link, "ad");

				// The document survives if any other relation still references it.
				if (!DataHelperDAO.IsDocumentReferenced(link.document.docID, true, false))
					PurgeDocument(link.document);
			}

			/* Clear note relations */
			relItems = DataHelperDAO.GetAppointNoteRels(appoint.apID, true, true);
			foreach (AppointmentNote link in relItems)
			{
				PurgeRelData(link, "an");
				PurgeData(link.note);
			}
    
			/* Clear worker relations */
			relItems = DataHelperDAO.GetAppointWorkerRels(appoint.apID, true, true);
			foreach (AppointmentToWorker link in relItems)
			{
				PurgeRelData(link, "aw");
			}

			/* Finally, purge the appointment itself */
			PurgeData(appoint);
		}

		internal static void PurgeMessage(UserMessage message)
		{
			// Messages have no dependents handled here, so this is a plain logged delete.
			PurgeData(message);
		}

		/* Clean out links from Master objects to relation object */
		internal static void ClearDocumentContact(Document doc)
		{
			// Nulls the reference on the in-memory object and saves the whole object back, so any
			// other unsaved changes on it are written too.
			doc.contact = null;
			BaseDAO.SaveData(doc);
		}
		internal static void ClearAppointProcess(Appointment appoint)
		{
			// Used by PurgeProcess so appointments survive the process deletion without a
			// reference to it.
			appoint.process = null;
			BaseDAO.SaveData(appoint);
		}
		internal static void ClearProcessCurStep(Process process)
		{
			// Used by PurgeProcess so a parent process does not keep a deleted step as its current
			// step.
			process.procStep = null;
			BaseDAO.SaveData(process);
		}
	}
}
