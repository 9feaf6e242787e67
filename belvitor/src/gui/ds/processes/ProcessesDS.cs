/*
 * Loads the processes of a category or of given parent IDs, attaches each one's valid group and
 * worker IDs, drops those the group permissions hide, and works out its last finished step and
 * current or next step. It also builds process trees from workflows, creating a root and then
 * recursing depth-first through the workflow's direct steps. Each created process copies custom
 * data, documents, notes and contacts, and its creation is logged in the history. Group and worker
 * links can be added or soft-deleted with an optional cascade through the direct steps. Every
 * saved row is stamped with Globals.loggedUserID.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.components;
using belvitor.gui.security;
using belvitor.gui.tools;
using belvitor.gui.ds.appointments;

namespace belvitor.gui.ds.processes
{
	/// <summary>
	/// Class to handle processes data.
	/// </summary>
	internal class ProcessesDS : BaseDS
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="category"></param>
		internal ProcessesDS(Category category) 
			: base(typeof(Process), "pr", "category", category)
		{
			// prID comes last so that rows with equal importance and priority still sort in a
			// fixed order.
			OrderBy = "prImportance, prPriority, prID"; // default order field(s)
		}

		/// <summary>
		/// Get data into a list view.
		/// </summary>
		/// <returns></returns>
		public override IList GetDataList(bool bAsView)
		{
			// A null ID list makes the overload below take the top-level branch of the base query.
			return GetDataList(null, bAsView);
		}

		/// <summary>
		/// Get data into a list view.
		/// </summary>
		/// <returns></returns>
		public override IList GetDataList(ArrayList alParIDs, bool bAsView)
		{
			// The base class is always asked for a plain list, not a view, so the processes can be
			// enriched first. Any view is built only at the end.
			ArrayList alProcesses = null;

			// retrieve the top-level (root) processes
			if (alParIDs == null)
			{
				alProcesses = (ArrayList) base.GetDataList(false);
			}
			else
			{
				alProcesses = (ArrayList) base.GetDataList(alParIDs, false);
			}
			// The process IDs are joined into one string so that the groups and workers for all
			// processes come back in one DAO call each.
			string sProcIDs = StringUtils.ListToString(alProcesses, "prID");

			// get the valid groups for each process
			ArrayList alProcessGroups = ProcessesDAO.GetValidProcessesGroups(sProcIDs);
			// Each group link is matched to its process by prID and added only if not already
			// listed. The inner loop stops at the first process that takes the ID. For example,
			// the links (5,10) and (5,10) leave process 5 with [10] once.
			for (int i = 0; i < alProcessGroups.Count; i++)
			{
				ProcessToGroup procGroup = (ProcessToGroup) alProcessGroups[i];
				foreach (Process process in alProcesses)
				{
					if (process.prID == procGroup.pgPrID && ! process.prGrID.Contains(procGroup.pgGrID))
					{
						process.prGrID.Add(procGroup.pgGrID);
						break;
					}
				}
			}

			// get the valid workers for each process
			ArrayList alProcessWorkers = ProcessesDAO.GetValidProcessesWorkers(sProcIDs);
			// This is the same matching as for groups, with pwCoID as the worker ID that goes into
			// prWrID.
			for (int i = 0; i < alProcessWorkers.Count; i++)
			{
				ProcessToWorker procWorker = (ProcessToWorker) alProcessWorkers[i];
				foreach (Process process in alProcesses)
				{
					if (process.prID == procWorker.pwPrID && ! process.prWrID.Contains(procWorker.pwCoID))
					{
						process.prWrID.Add(procWorker.pwCoID);
						break;
					}
				}
			}

			// filter the list by groups data
			alProcesses = Permissions.FilterByGroupData(alProcesses, "pr");

			// set the last processed step and the current/next step for each process
			foreach (Process process in alProcesses)
			{
				// The last finished step must be loaded first because it is the input for finding
				// the current or next step. Only processes that passed the group filter pay for
				// these per-process lookups.
				process.prevStep = ProcessesDAO.GetLastFinishedStep(process);
				process.curOrNextStep = ProcessesDAO.GetCurrentOrNextStep(process, process.prevStep);
			}

			if (bAsView)
			{
				// The view is keyed by prID and built from the filtered, enriched list.
				return DataListToDataView(dataObjType, "prID", alProcesses);
			}
			else
			{
				return alProcesses;
			}
		}

		/// <summary>
		/// Filter a list of processes by the current user.
		/// </summary>
		/// <returns></returns>
		internal static void FilterProcessesByUser(ArrayList alProcesses, bool bKeepAppointsWithNoWorkers)
		{
			// A missing user, or a user with no linked contact, gives worker ID 0.
			User user = CacheDAO.GetUserByID(Globals.loggedUserID);
			long lWorkerID = (user != null && user.usCoID != null ? 
				(long) user.usCoID : 0);

			// The loop runs backwards so that RemoveAt does not shift items that have not been
			// visited yet.
			for (int i = alProcesses.Count - 1; i >= 0; i--)
			{
				Process process = (Process) alProcesses[i];
				// A process the logged user added is always kept, whatever its workers.
				if (process.prAddedBy != null && 
					((long) process.prAddedBy) == Globals.loggedUserID)
					continue;
				// With bKeepAppointsWithNoWorkers true, a process with no workers is kept.
				// Otherwise the process must list the user's worker ID. For example, with the flag
				// false and an empty prWrID, the process is removed.
				if (! bKeepAppointsWithNoWorkers || process.prWrID.Count > 0)
				{
					if (! process.prWrID.Contains(lWorkerID))
						alProcesses.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Delete data from the database.
		/// </summary>
		/// <param name="data"></param>
		public override void DeleteData(object data)
		{
			// Deletion is handed entirely to DeleteDS, and the base implementation is not called.
			DeleteDS.DeleteProcess((Process) data);
		}

		/// <summary>
		/// Create a process from a workflow.
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="category"></param>
		/// <param name="root"></param>
		/// <param name="parent"></param>
		/// <param name="sProcDesc"></param>
		/// <returns></returns>
		private static Process CreateProcessFromWorkflow(Workflow workflow, Category category, 
			Process root, Process parent, string sProcDesc)
		{
			// Builds one process from one workflow node and saves it together with its group and
			// worker link rows.
			Process process = new Process();
			process.category = category;
			process.root = root;
			process.parent = parent;

			process.prWfID = workflow.wfID;
			// A null or empty description falls back to the workflow's own description.
			process.prProcessDesc = ((sProcDesc != null && sProcDesc.Length > 0) ? 
				sProcDesc : workflow.wfWorkflowDesc);
			process.prImportance = workflow.wfImportance;
			// A due date is set only when wfDueDays is positive. For example, 5 gives now plus 5
			// days and prEstDays 5, while null or 0 leaves both fields untouched.
			if (workflow.wfDueDays != null && workflow.wfDueDays > 0)
			{
				process.prDueDate = DateTime.Now.AddDays((int) workflow.wfDueDays);
				process.prEstDays = (int) workflow.wfDueDays;
			}
			process.prNumSteps = workflow.wfNumSteps;
			process.prStepNo = workflow.wfStepNo;
			process.prPrivate = workflow.wfPrivate;
			process.prSensData = workflow.wfSensData;
			process.prQuickArch = workflow.wfQuickArch;
			process.prGrID.AddRange(workflow.wfGrID);
			// A process with no parent starts at once, recorded as started now by the logged user.
			// A step gets the New status instead.
			if (process.parent == null)
			{
				process.status = CacheDAO.GetProcStatusStarted();
				process.prStartedOn = DateTime.Now;
				process.prStartedBy = Globals.loggedUserID;
			}
			else
			{
				process.status = CacheDAO.GetProcStatusNew();
			}
			process.prEntryFormID = workflow.wfEntryFormID;
			process.prValid = true;
			TableUtils.SetUserTimestamp(process, "prAdded", "prAddedBy", Globals.loggedUserID);
			// The process is saved before its link rows, which take its prID.
			BaseDAO.SaveData(process);

			foreach (long lGrID in process.prGrID)
			{
				ProcessToGroup pg = new ProcessToGroup();
				pg.pgPrID = process.prID;
				pg.pgGrID = lGrID;
				pg.pgValid = true;
				TableUtils.SetUserTimestamp(pg, "pgAdded", "pgAddedBy", Globals.loggedUserID);
				BaseDAO.SaveData(pg);
			}

			foreach (long lWrID in process.prWrID)
			{
				ProcessToWorker pw = new ProcessToWorker();
				pw.pwPrID = process.prID;
				pw.pwCoID = lWrID;
				pw.pwValid = true;
				TableUtils.SetUserTimestamp(pw, "pwAdded", "pwAddedBy", Globals.loggedUserID);
				BaseDAO.SaveData(pw);
				// Each saved worker link also raises an alert for that worker.
				MessageUtils.CreateProcessWorkerAlert(process, lWrID, true);
			}

			return process;
		}

		/// <summary>
		/// Copy the steps of a parent workflow into a process.
		/// </summary>
		/// <param name="workParent"></param>
		/// <param name="category"></param>
		/// <param name="procRoot"></param>
		/// <param name="procParent"></param>
		/// <param name="worker"></param>
		private static void CopyWorkSteps(Workflow workParent, Category category, Process procRoot, 
			Process procParent, BackgroundWorker worker)
		{
			// Turns each direct step of workParent into a child of procParent under procRoot, then
			// recurses so the whole workflow tree is copied depth-first.
			ArrayList alDirectSteps = WorkflowsDAO.GetDirectSteps(workParent.wfID);
			for (int i = 0; i < alDirectSteps.Count; i++)
			{
				Workflow workflow = (Workflow) alDirectSteps[i];
				// Only steps whose parent really is workParent are copied, and any other entry is
				// skipped.
				if (workflow.parent != null && workflow.parent.wfID == 
					workParent.wfID)
				{
					Process process = CreateProcessFromWorkflow(workflow, category, procRoot, 
						procParent, null);
					ClipCopyDS.CopyWorkflowCustomData(workflow, process);
					ClipCopyDS.CopyWorkflowDocuments(workflow, process);
					ClipCopyDS.CopyWorkflowNotes(workflow, process);
					ClipCopyDS.CopyWorkflowContacts(workflow, process);
					
					ProcHistoryUtils.SaveProcCreated(process);
					ProcHistoryUtils.SaveProcStatusChange(process, 
						CacheDAO.GetProcStatusNew());
					if (process.status != null && process.status.psState == (int) 
						ProcStateEnum.Finished)
					{
						MessageUtils.CreateProcessStatusAlert(process);
						MessageUtils.CreateProcessAlerts(process);
					}

					// The subtree is copied before progress is reported, so a reported percentage
					// covers finished subtrees.
					CopyWorkSteps(workflow, category, procRoot, process, worker);
					// Progress is reported only at the top level, where the root equals the
					// parent, and is counted over the root's direct steps. For example, with 4
					// direct steps, finishing the second reports (2*100)/4 = 50.
					if (worker != null && procRoot.Equals(procParent))
					{
						int iProgress = ((i + 1) * 100 / alDirectSteps.Count);
						worker.ReportProgress(iProgress);
					}
				}
			}
		}

		/// <summary>
		/// Copy a workflow into a process.
		/// </summary>
		/// <param name="workflow"></param>
		/// <param name="category"></param>
		/// <param name="worker"></param>
		internal static Process CopyWorkflowToProcess(Workflow workflow, Category category, BackgroundWorker worker)
		{
			// The description is asked first, and a cancelled prompt yields null, so no process is
			// created.
			return CopyWorkflowToProcess(workflow, category, AskProcessDesc(workflow), worker);
		}

		/// <summary>
		/// Ask the description of a new process (on the UI thread); null if cancelled.
		/// </summary>
		internal static string AskProcessDesc(Workflow workflow)
		{
			if (workflow == null)
				return null;
			// The prompt is pre-filled with the workflow description and checked by
			// inputBox_Validating.
			InputBoxResult ibrProcDesc = InputBox.Show(
				LangUtils.GetResString("processNewPrompt"),
				LangUtils.GetResString("processNewTitle"),
				workflow.wfWorkflowDesc,
				new InputBoxValidatingHandler(inputBox_Validating));
			// The entered text is trimmed, and cancelling returns null.
			return ibrProcDesc.OK ? ibrProcDesc.Text.Trim() : null;
		}

		/// <summary>
		/// Copy a workflow into a process with the given description (no UI: a worker thread may call it).
		/// </summary>
		internal static Process CopyWorkflowToProcess(Workflow workflow, Category category, string sProcDesc, BackgroundWorker worker)
		{
            // A null or invalid workflow returns null before anything is created or any cursor is
            // changed.
            if (workflow == null || !workflow.wfValid)
            {
                return null;
            }
			try
			{
				if (sProcDesc != null)
				{
					// The cursor is touched only when there is no background worker, since a
					// worker thread runs without the UI.
					if (worker == null) Cursor.Current = Cursors.WaitCursor;
					Process process = CreateProcessFromWorkflow(workflow, 
						category, null, null, sProcDesc);
					ClipCopyDS.CopyWorkflowCustomData(workflow, process);
					ClipCopyDS.CopyWorkflowDocuments(workflow, process);
					ClipCopyDS.CopyWorkflowNotes(workflow, process);
					ClipCopyDS.CopyWorkflowContacts(workflow, process);
					
					ProcHistoryUtils.SaveProcCreated(process);
					ProcHistoryUtils.SaveProcStatusChange(process, 
						CacheDAO.GetProcStatusNew());
					if (process.status != null && process.status.psState == (int) 
						ProcStateEnum.Finished)
					{
						MessageUtils.CreateProcessStatusAlert(process);
						MessageUtils.CreateProcessAlerts(process);
					}

					// The new root is passed as both root and parent, so its direct steps attach
					// to it and progress gets reported.
					CopyWorkSteps(workflow, category, process, process, worker);
					return process;
				}
			}
			finally
			{
				// The finally block restores the cursor even when a copy step throws.
				if (worker == null) Cursor.Current = Cursors.Default;
			}
			// This point is reached only when no description was given.
			return null;
		}

		private static void inputBox_Validating(object sender, InputBoxValidatingArgs e)
		{
			// Text that is empty or over 250 characters after trimming sets Cancel with a message.
			// For example, "   " counts as empty.
			if (e.Text.Trim().Length == 0)
			{
				e.Cancel = true;
				e.Message = LangUtils.GetResString("processDescEmpty");
			}
			else if (e.Text.Trim().Length > 250)
			{
				e.Cancel = true;
				e.Message = LangUtils.GetResString("processDescTooLong");
			}
		}

		/// <summary>
		/// Copy all elements from the parent category into a process.
		/// </summary>
		/// <param name="category"></param>
		/// <param name="process"></param>
		internal static void CopyCategoryElementsToProcess(Category category, 
			Process process)
		{
			// Only custom data and contacts are copied from a category.
			ClipCopyDS.CopyCategoryCustomData(category, process);
			ClipCopyDS.CopyCategoryContacts(category, process);
		}

		/// <summary>
		/// Add a process group.
		/// </summary>
		/// <param name="lPrID"></param>
		/// <param name="lGrID"></param>
		internal static void AddProcessGroup(long lPrID, long lGrID, bool bCascade)
		{
			// add to the process
			ProcessToGroup pg = new ProcessToGroup();
			pg.pgPrID = lPrID;
			pg.pgGrID = lGrID;
			pg.pgValid = true;
			TableUtils.SetUserTimestamp(pg, "pgAdded", "pgAddedBy", Globals.loggedUserID);
			BaseDAO.SaveData(pg);

			// add to the steps
			if (bCascade)
			{
				// The cascade recurses through each direct step, so the link reaches the whole
				// subtree.
				ArrayList alSteps = ProcessesDAO.GetDirectSteps(lPrID);
				foreach (Process step in alSteps)
				{
					AddProcessGroup(step.prID, lGrID, bCascade);
				}
			}
		}

		/// <summary>
		/// Delete a process group.
		/// </summary>
		/// <param name="lPrID"></param>
		/// <param name="lGrID"></param>
		internal static void DeleteProcessGroup(long lPrID, long lGrID, bool bCascade)
		{
			ProcessToGroup pg = ProcessesDAO.GetProcessToGroup(lPrID, lGrID);
			// With no link on this process the method returns at once, so its steps are not
			// visited even if they have the link.
			if (pg == null) return;

			// delete the process entry
			pg.pgValid = false;
			// The link row is soft-deleted: it is kept, marked invalid and stamped with who
			// deleted it and when.
			TableUtils.SetUserTimestamp(pg, "pgDeleted", "pgDeletedBy", Globals.loggedUserID);
			BaseDAO.SaveData(pg);

			// delete from the steps
			if (bCascade)
			{
				ArrayList alSteps = ProcessesDAO.GetDirectSteps(lPrID);
				foreach (Process step in alSteps)
				{
					DeleteProcessGroup(step.prID, lGrID, bCascade);
				}
			}
		}

		/// <summary>
		/// Add a process worker.
		/// </summary>
		/// <param name="lPrID"></param>
		/// <param name="lWrID"></param>
		internal static void AddProcessWorker(long lPrID, long lWrID, bool bCascade)
		{
			// add to the process
			ProcessToWorker pw = new ProcessToWorker();
			pw.pwPrID = lPrID;
			pw.pwCoID = lWrID;
			pw.pwValid = true;
			TableUtils.SetUserTimestamp(pw, "pwAdded", "pwAddedBy", Globals.loggedUserID);
			BaseDAO.SaveData(pw);

			// add to the steps
			if (bCascade)
			{
				ArrayList alSteps = ProcessesDAO.GetDirectSteps(lPrID);
				foreach (Process step in alSteps)
				{
					AddProcessWorker(step.prID, lWrID, bCascade);
				}
			}
		}

		/// <summary>
		/// Delete a process worker.
		/// </summary>
		/// <param name="lPrID"></param>
		/// <param name="lWrID"></param>
		internal static void DeleteProcessWorker(long lPrID, long lWrID, bool bCascade)
		{
			ProcessToWorker pw = ProcessesDAO.GetProcessToWorker(lPrID, lWrID);
			// With no worker link here, the cascade stops at this node.
			if (pw == null) return;

			// delete the process entry
			pw.pwValid = false;
			TableUtils.SetUserTimestamp(pw, "pwDeleted", "pwDeletedBy", Globals.loggedUserID);
			BaseDAO.SaveData(pw);

			// delete from the steps
			if (bCascade)
			{
				ArrayList alSteps = ProcessesDAO.GetDirectSteps(lPrID);
				foreach (Process step in alSteps)
				{
					DeleteProcessWorker(step.prID, lWrID, bCascade);
				}
			}
		}

		/// <summary>
		/// Renum the parent process steps.
		/// </summary>
		/// <param name="process"></param>
		internal static void RenumProcessSteps(Process process, int iCurStepNo)
		{
			if (process == null) return;

			// Renumbers the direct steps 1..n in the order the DAO returns them, saving only those
			// that change. For example, steps numbered 1, 3, 4 become 1, 2, 3 with two saves.
			ArrayList alDirectSteps = ProcessesDAO.GetDirectSteps(process.prID);
			int iCount = 1;
			foreach (Process step in alDirectSteps)
			{
				if (step.prStepNo != iCount)
				{
					step.prStepNo = iCount;
					BaseDAO.SaveData(step);
				}
				// procStep points at the step now at position iCurStepNo. If no position matches,
				// procStep is left as it was.
				if (iCount == iCurStepNo)
				{
					process.procStep = step;
				}
				iCount++;
			}
			if (process.parent == null)
			{
				// A root process always carries step number 0.
				process.prStepNo = 0;	// root node
			}
			process.prNumSteps = alDirectSteps.Count;
			BaseDAO.SaveData(process);
		}

		/// <summary>
		/// Create a process.
		/// </summary>
		/// <param name="oParent"></param>
		/// <returns></returns>
		internal static Process CreateProcess(object oParent, string sDescr, 
			bool bSave)
		{
			Process process = new Process();
			process.prProcessDesc = sDescr;
			// Importance 2 is the value this code treats as normal. A process parent overrides it
			// below.
			process.prImportance = 2;	// normal
			process.status = CacheDAO.GetProcStatusStarted();
			process.prStartedOn = DateTime.Now;
			process.prStartedBy = Globals.loggedUserID;
			// A Category parent makes a root process. Any other parent is cast to Process and
			// makes a step that inherits the parent's settings, groups and workers.
			if (oParent is Category)
			{
				Category category = (Category) oParent;
				process.category = category;
				process.parent = null;
				process.root = null;
				process.prPrivate = category.catPrivate;
				process.prSensData = category.catSensData;
				process.prQuickArch = category.catQuickArch;
				process.prGrID = CategoriesDAO.GetValidCategoryGroups(category.catID);
				process.prWrID = new ArrayList();
				process.prEntryFormID = category.catEntryFormID;
			}
			else
			{
				Process procParent = (Process) oParent;
				process.prImportance = procParent.prImportance;
				// A step takes its parent's status instead of the Started status set above.
				process.status = procParent.status;
				process.category = procParent.category;
				process.parent = procParent;
				process.root = ProcessUtils.GetProcess(procParent);
				process.prPrivate = procParent.prPrivate;
				process.prSensData = procParent.prSensData;
				process.prQuickArch = procParent.prQuickArch;
				process.prGrID = ProcessesDAO.GetValidProcessGroups(procParent.prID);
				process.prWrID = ProcessesDAO.GetValidProcessWorkers(procParent.prID);
				process.prEntryFormID = procParent.prEntryFormID;
			}
			process.prValid = true;
			process.prAdded = DateTime.Now;
			process.prAddedBy = Globals.loggedUserID;

			// When bSave is false, nothing is written: no process, no links and no copied
			// elements, so the caller gets an unsaved object.
			if (bSave)
			{
				BaseDAO.SaveData(process);

				foreach (long lGrID in process.prGrID)
				{
					ProcessToGroup pg = new ProcessToGroup();
					pg.pgPrID = process.prID;
					pg.pgGrID = lGrID;
					pg.pgValid = true;
					pg.pgAdded = DateTime.Now;
					pg.pgAddedBy = Globals.loggedUserID;
					BaseDAO.SaveData(pg);
				}

				foreach (long lWrID in process.prWrID)
				{
					ProcessToWorker pw = new ProcessToWorker();
					pw.pwPrID = process.prID;
					pw.pwCoID = lWrID;
					pw.pwValid = true;
					pw.pwAdded = DateTime.Now;
					pw.pwAddedBy = Globals.loggedUserID;
					BaseDAO.SaveData(pw);
				}

				// Elements are copied from the parent only after the process is saved, since they
				// attach to the new process.
				if (oParent is Category)
				{
					ProcessesDS.CopyCategoryElementsToProcess((Category) oParent, process);
				}
				else
				{
					ProcStepsDS.CopyProcessElementsToProcStep((Process) oParent, process);
				}
			}
			return process;
		}
	}
}
