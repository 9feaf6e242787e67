/*
 * Copies data to a new parent: single notes, custom data, documents and contacts, and also whole
 * trees of categories, processes, workflows and appointments. For each kind of parent it picks the
 * matching data source, whose SaveData attaches the new copy to that parent. Tree copies save the
 * new node first, so that it has an ID, then copy its groups, custom data, contacts, documents and
 * notes, and then recurse into steps or subcategories. Contacts are linked rather than cloned.
 */
using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.appointments;
using belvitor.gui.tools;
using belvitor.gui.ds.appointments;
using belvitor.gui.ds.categories;
using belvitor.gui.ds.contacts;
using belvitor.gui.ds.docs;
using belvitor.gui.ds.processes;
using belvitor.gui.ds.workflows;

namespace belvitor.gui.ds
{
	/// <summary>
	/// Copies data (clipboard copy, drag and drop, inherited elements): the counterpart of ClipMoveDS.
	/// </summary>
	internal class ClipCopyDS
	{
		#region data sources of a parent
		private static BaseDS GetContactsDS(object oParent)
		{
			if (oParent is Category) return new CategoryContactsDS((Category)oParent);
			if (oParent is Process) return new ProcessContactsDS((Process)oParent);
			if (oParent is Workflow) return new WorkflowContactsDS((Workflow)oParent);
			if (oParent is Appointment) return new AppointContactsDS((Appointment)oParent);
			// Only these four parent types have a contacts source; any other type throws.
			throw new Exception("Cannot copy contact to object type: " + oParent.GetType().Name);
		}

		private static BaseDS GetCustomDataDS(object oParent)
		{
			if (oParent is Category) return new CategoryCustomDataDS((Category)oParent);
			if (oParent is Process) return new ProcessCustomDataDS((Process)oParent);
			if (oParent is Workflow) return new WorkflowCustomDataDS((Workflow)oParent);
			if (oParent is Appointment) return new AppointCustomDataDS((Appointment)oParent);
			if (oParent is Contact) return new ContactCustomDataDS((Contact)oParent);
			if (oParent is Document) return new DocumentCustomDataDS((Document)oParent);
			throw new Exception("Cannot copy custom data to object type: " + oParent.GetType().Name);
		}

		private static BaseDS GetNotesDS(object oParent)
		{
			if (oParent is Category) return new CategoryNotesDS((Category)oParent);
			if (oParent is Process) return new ProcessNotesDS((Process)oParent);
			if (oParent is Workflow) return new WorkflowNotesDS((Workflow)oParent);
			if (oParent is Appointment) return new AppointNotesDS((Appointment)oParent);
			if (oParent is Contact) return new ContactNotesDS((Contact)oParent);
			if (oParent is Document) return new DocumentNotesDS((Document)oParent);
			throw new Exception("Cannot copy note to object type: " + oParent.GetType().Name);
		}

		private static BaseDS GetDocumentsDS(object oParent)
		{
			return (BaseDS)DocumentDS.GetDocumentDataSrc(oParent);
		}
		#endregion

		#region single data
		internal static Note CopyNote(Note note, object oParent)
		{
			Note noteNew = note.CloneData();
			GetNotesDS(oParent).SaveData(noteNew);
			return noteNew;
		}

		internal static CustomData CopyCustomData(CustomData customData, object oParent)
		{
			return CopyCustomData(customData, oParent, GetCustomDataDS(oParent), null);
		}

		private static CustomData CopyCustomData(CustomData customData, object oParent, BaseDS ds, long? lParentID)
		{
			CustomData cdNew = customData.CloneData();
			// The copy records the ID of its source, and the parent ID places it under the copied
			// parent entry (null for a root entry).
			cdNew.cdSourceID = customData.cdID;
			cdNew.cdParentID = lParentID;
			// Saved before the children are copied, so that cdNew.cdID exists for them to use as
			// their parent ID.
			ds.SaveData(cdNew);

			ArrayList alChildren = CustomDataDAO.GetCustomDataChildren(customData.cdID);
			// Children go through the same data source, so the whole subtree ends up under the
			// same target parent.
			foreach (CustomData cdChild in alChildren)
				CopyCustomData(cdChild, oParent, ds, cdNew.cdID);
			return cdNew;
		}

		internal static Document CopyDocument(Document document, object oParent)
		{
			Document docNew = document.CloneData();
			// The document is saved first so that docNew has an ID; the pages, notes and custom
			// data of the source are then copied onto it.
			GetDocumentsDS(oParent).SaveData(docNew);
			DocumentDS.CopyTemplatePages(document.docID, docNew);
			DocumentDS.CopyTemplateNotes(document.docID, docNew);
			DocumentDS.CopyTemplateCustomData(document.docID, docNew);
			return docNew;
		}

		internal static void CopyContact(Contact contact, object oParent)
		{
			// The contact itself is shared; only a relation to the new parent is added, and none
			// is added if one already exists.
			GetContactsDS(oParent).AddRelData(contact);
		}
		#endregion

		#region lists of a parent
		private static void CopyContacts(BaseDS dsFrom, object oTo)
		{
			foreach (Contact contact in dsFrom.GetDataList(false))
				CopyContact(contact, oTo);
		}

		private static void CopyCustomDataList(BaseDS dsFrom, object oTo, bool bInheritOnly)
		{
			// GetDataList returns only root custom data, and their children come along through the
			// recursive copy. When bInheritOnly is set, only entries marked cdCopyToChildren are
			// copied.
			foreach (CustomData cd in dsFrom.GetDataList(false))
				if (!bInheritOnly || cd.cdCopyToChildren)
					CopyCustomData(cd, oTo);
		}

		private static void CopyDocuments(BaseDS dsFrom, object oTo)
		{
			foreach (Document doc in dsFrom.GetDataList(false))
				CopyDocument(doc, oTo);
		}

		private static void CopyNotes(BaseDS dsFrom, object oTo)
		{
			foreach (Note note in dsFrom.GetDataList(false))
				CopyNote(note, oTo);
		}

		/// <summary>
		/// Inherited elements of a category (for a subcategory, process or workflow).
		/// </summary>
		internal static void CopyCategoryContacts(Category category, object oTo)
		{
			CopyContacts(new CategoryContactsDS(category), oTo);
		}

		internal static void CopyCategoryCustomData(Category category, object oTo)
		{
			CopyCustomDataList(new CategoryCustomDataDS(category), oTo, true);
		}

		internal static void CopyProcessContacts(Process process, object oTo)
		{
			CopyContacts(new ProcessContactsDS(process), oTo);
		}

		/// <summary>
		/// Custom data of a process: a process step inherits only the data to be copied to children.
		/// </summary>
		internal static void CopyProcessCustomData(Process process, object oTo)
		{
			// Only when the target is a process are entries restricted to those marked for
			// children; any other target gets all of them.
			CopyCustomDataList(new ProcessCustomDataDS(process), oTo, oTo is Process);
		}

		internal static void CopyProcessDocuments(Process process, object oTo)
		{
			CopyDocuments(new ProcessDocumentsDS(process), oTo);
		}

		internal static void CopyProcessNotes(Process process, object oTo)
		{
			CopyNotes(new ProcessNotesDS(process), oTo);
		}

		/// <summary>
		/// Related processes (not steps) of a process.
		/// </summary>
		internal static void CopyProcessProcesses(Process process, Process procTo)
		{
			// The relations are recreated from the new process to the same related processes;
			// those processes are not copied.
			ArrayList alRels = DataHelperDAO.GetProcessProcessChildRels(process.prID, true, false);
			foreach (ProcessToProcess pp in alRels)
				ProcessesDAO.CreateProcessToProcessRelation(procTo.prID, pp.ppPr2ID);
		}

		internal static void CopyWorkflowContacts(Workflow workflow, object oTo)
		{
			CopyContacts(new WorkflowContactsDS(workflow), oTo);
		}

		internal static void CopyWorkflowCustomData(Workflow workflow, object oTo)
		{
			CopyCustomDataList(new WorkflowCustomDataDS(workflow), oTo, false);
		}

		internal static void CopyWorkflowDocuments(Workflow workflow, object oTo)
		{
			CopyDocuments(new WorkflowDocumentsDS(workflow), oTo);
		}

		internal static void CopyWorkflowNotes(Workflow workflow, object oTo)
		{
			CopyNotes(new WorkflowNotesDS(workflow), oTo);
		}
		#endregion

		#region trees
		/// <summary>
		/// Links the existing process to the appointment without cloning it, and stamps the
		/// appointment as modified.
		/// </summary>
		internal static void CopyProcess(Process process, Appointment appoint)
		{
			appoint.process = process;
			TableUtils.SetUserTimestamp(appoint, "apModified", "apModifiedBy", Globals.loggedUserID);
			BaseDAO.SaveData(appoint);
		}

		private static Process CopyProcess(Process process, Category catParent, Process prRoot, Process prParent)
		{
			Process prNew = process.CloneData();
			prNew.category = catParent;
			prNew.root = prRoot;
			prNew.parent = prParent;
			prNew.prEntryFormID = process.prEntryFormID;
			// A step keeps its step number, while a copy placed at the top level gets 0.
			prNew.prStepNo = prParent != null ? process.prStepNo : 0;
			BaseDAO.SaveData(prNew);

			foreach (long lGrID in ProcessesDAO.GetValidProcessGroups(process.prID))
				ProcessesDS.AddProcessGroup(prNew.prID, lGrID, false);
			foreach (long lWrID in ProcessesDAO.GetValidProcessWorkers(process.prID))
				ProcessesDS.AddProcessWorker(prNew.prID, lWrID, false);

			CopyCustomDataList(new ProcessCustomDataDS(process), prNew, false);
			CopyProcessContacts(process, prNew);
			CopyProcessDocuments(process, prNew);
			CopyProcessNotes(process, prNew);
			CopyProcessProcesses(process, prNew);
			MessageUtils.CreateProcessAlerts(prNew);

			foreach (Process prStep in ProcessesDAO.GetDirectSteps(process.prID))
				CopyProcess(prStep, catParent, prRoot != null ? prRoot : prNew, prNew);
			return prNew;
		}

		private static Workflow CopyWorkflow(Workflow workflow, Category catParent, Workflow wfRoot, Workflow wfParent)
		{
			Workflow wfNew = workflow.CloneData();
			wfNew.category = catParent;
			wfNew.root = wfRoot;
			wfNew.parent = wfParent;
			wfNew.wfEntryFormID = workflow.wfEntryFormID;
			// Unlike processes, a workflow step keeps the step number from the clone, and only a
			// top-level copy is reset to 0.
			if (wfParent == null)
				wfNew.wfStepNo = 0;
			BaseDAO.SaveData(wfNew);

			foreach (long lGrID in WorkflowsDAO.GetValidWorkflowGroups(workflow.wfID))
				WorkflowsDS.AddWorkflowGroup(wfNew.wfID, lGrID, false);

			CopyWorkflowCustomData(workflow, wfNew);
			CopyWorkflowContacts(workflow, wfNew);
			CopyWorkflowDocuments(workflow, wfNew);
			CopyWorkflowNotes(workflow, wfNew);

			foreach (Workflow wfStep in WorkflowsDAO.GetDirectSteps(workflow.wfID))
				CopyWorkflow(wfStep, catParent, wfRoot != null ? wfRoot : wfNew, wfNew);
			return wfNew;
		}

		private static Category CopyCategory(Category category, Category catParent)
		{
			// Walks up from the target through its ancestors. If the category being copied is the
			// target or one of its ancestors, the copy would land inside itself, so it is refused.
			// For example, copying A into its child B finds A while walking B → A.
			for (Category catCur = catParent; catCur != null; catCur = catCur.catParentID != null ? CacheDAO.GetValidCategory(catCur.catParentID.Value) : null)
			{
				if (catCur.catID == category.catID)
					throw new Exception(LangUtils.GetResString("copyInvalid"));
			}

			Category catNew = category.CloneData();
			catNew.catParentID = catParent.catID;
			catNew.catEntryFormID = category.catEntryFormID;
			BaseDAO.SaveData(catNew);
			// The cache can refuse a new category; the copy then stops with an error after the
			// category itself has been saved.
			if (!CacheDAO.AddNewCategory(catNew))
				throw new Exception(LangUtils.GetResString("categoryNoMoreAllowed"));
			foreach (long lGrID in CategoriesDAO.GetValidCategoryGroups(category.catID))
				CategoriesDS.AddCategoryGroup(catNew.catID, lGrID, false);

			CopyCustomDataList(new CategoryCustomDataDS(category), catNew, false);
			CopyCategoryContacts(category, catNew);
			CopyDocuments(new CategoryDocumentsDS(category), catNew);
			CopyNotes(new CategoryNotesDS(category), catNew);

			IBaseDS dsProc = new ProcessesDS(category);
			// Only top-level processes are copied here; their steps follow through the recursion.
			dsProc.AddFilterClause("data.parent is null", null);
			foreach (Process process in dsProc.GetDataList(false))
				CopyProcess(process, catNew, null, null);

			IBaseDS dsWF = new WorkflowsDS(category);
			dsWF.AddFilterClause("data.parent is null", null);
			foreach (Workflow workflow in dsWF.GetDataList(false))
				CopyWorkflow(workflow, catNew, null, null);

			// The child list is copied before iterating, because each recursive copy adds
			// categories to the cache.
			foreach (Category catChild in new ArrayList(CacheDAO.GetChildCategories(category)))
				CopyCategory(catChild, catNew);
			return catNew;
		}

		private static Appointment CopyAppointment(Appointment appoint, DateTime dtStart, DateTime dtEnd)
		{
			Appointment apNew = appoint.CloneData();
			apNew.apStartTime = dtStart;
			apNew.apEndTime = dtEnd;
			// The reminder is cleared so that it is recomputed from the new start time; the
			// recurrence is saved before the appointment that refers to it.
			apNew.apReminderTime = null;
			AppointUtils.SetAppointReminderTime(apNew);
			if (apNew.recurrence != null)
				BaseDAO.SaveData(apNew.recurrence);
			BaseDAO.SaveData(apNew);

			foreach (long lWrID in appoint.apWrID)
				AppointmentsDS.AddAppointWorker(apNew.apID, lWrID);
			CopyCustomDataList(new AppointCustomDataDS(appoint), apNew, false);
			CopyContacts(new AppointContactsDS(appoint), apNew);
			CopyDocuments(new AppointDocumentsDS(appoint), apNew);
			CopyNotes(new AppointNotesDS(appoint), apNew);
			return apNew;
		}
		#endregion

		/// <summary>
		/// Copies an object to a new parent (same targets as ClipMoveDS.MoveObject).
		/// </summary>
		internal static void CopyObject(object oData, object oCopyTo)
		{
			if (oData == null || oCopyTo == null)
				return;

			if (oData is Category)
			{
				if (oCopyTo is Category) CopyCategory((Category)oData, (Category)oCopyTo);
				else throw new Exception("Cannot copy category to object type: " + oCopyTo.GetType().Name);
				// Category caches are reloaded after a category copy so that the new subtree is
				// visible.
				CacheDAO.InitCaches(CacheLoadType.CATEGORIES);
			}
			else if (oData is Process)
			{
				if (oCopyTo is Category) CopyProcess((Process)oData, (Category)oCopyTo, null, null);
				else if (oCopyTo is Process)
				{
					Process prTo = (Process)oCopyTo;
					Process prNew = CopyProcess((Process)oData, prTo.category, ProcessUtils.GetProcess(prTo), prTo);
					// The new step gets the largest step number, so it sits after all existing
					// steps before the steps are renumbered.
					prNew.prStepNo = int.MaxValue;
					BaseDAO.SaveData(prNew);
					ProcessesDS.RenumProcessSteps(prTo, 0);
				}
				else if (oCopyTo is Appointment) CopyProcess((Process)oData, (Appointment)oCopyTo);
				else throw new Exception("Cannot copy process to object type: " + oCopyTo.GetType().Name);
			}
			else if (oData is Workflow)
			{
				if (oCopyTo is Category) CopyWorkflow((Workflow)oData, (Category)oCopyTo, null, null);
				else if (oCopyTo is Workflow)
				{
					Workflow wfTo = (Workflow)oCopyTo;
					Workflow wfNew = CopyWorkflow((Workflow)oData, wfTo.category, ProcessUtils.GetWorkflow(wfTo), wfTo);
					wfNew.wfStepNo = int.MaxValue;
					BaseDAO.SaveData(wfNew);
					WorkflowsDS.RenumWorkflowSteps(wfTo);
				}
				else throw new Exception("Cannot copy workflow to object type: " + oCopyTo.GetType().Name);
			}
			else if (oData is Appointment)
			{
				Appointment appoint = (Appointment)oData;
				if (oCopyTo is DateTime)
				{
					DateTime dtNewDate = (DateTime)oCopyTo;
					// Keeps the time of day and the duration on the new date. For example,
					// 09:00–10:30 copied to another day gives 09:00–10:30 on that day.
					CopyAppointment(appoint, dtNewDate.Date.Add(appoint.apStartTime.TimeOfDay), dtNewDate.Date.Add(appoint.apStartTime.TimeOfDay).Add(appoint.apEndTime - appoint.apStartTime));
				}
				else if (oCopyTo is DateRangeData)
					CopyAppointment(appoint, ((DateRangeData)oCopyTo).DateFrom, ((DateRangeData)oCopyTo).DateTill);
				else throw new Exception("Cannot copy appointment to object type: " + oCopyTo.GetType().Name);
			}
			else if (oData is Contact) CopyContact((Contact)oData, oCopyTo);
			else if (oData is Document) CopyDocument((Document)oData, oCopyTo);
			else if (oData is CustomData) CopyCustomData((CustomData)oData, oCopyTo);
			else if (oData is Note) CopyNote((Note)oData, oCopyTo);
			else
				throw new Exception("Unsupported object type to copy: " + oData.GetType().Name);
		}
	}
}
