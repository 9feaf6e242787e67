/*
 * Helpers for process history and for process and workflow trees. ProcHistoryUtils builds the list
 * of change types with localized names and maps a status change to a change type. It also writes
 * ProcessHistory rows through BaseDAO, stamped with the current time and the logged-in user. Its
 * Save* shortcuts build a description and all end in the six-argument SaveProcChange. ProcessUtils
 * tests whether an object is a top-level process or workflow, follows parent links up to the root,
 * and formats an estimated duration as days and hours.
 */
using System;
using System.Collections.Generic;
using System.Text;

using belvitor.db.dao;
using belvitor.db.model;


namespace belvitor.gui.tools
{
	/// <summary>
	/// Summary description for ProcHistoryUtils.
	/// </summary>
	class ProcHistoryUtils
	{
		/// <summary>
		/// Builds a new list on each call with twelve change types, each pairing the enum's int
		/// value with its localized name.
		/// </summary>
		internal static List<ProcChangeTypeData> GetProcChangeTypes()
		{
			List<ProcChangeTypeData> alProcChTypes = new List<ProcChangeTypeData>();

			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_CREATED, LangUtils.GetResString("pctTypeCreated")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_MODIFIED, LangUtils.GetResString("pctTypeModified")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_DELETED, LangUtils.GetResString("pctTypeDeleted")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_UNDELETED, LangUtils.GetResString("pctTypeUndeleted")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_NOTSTARTED, LangUtils.GetResString("pctTypeNotStarted")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_STARTED, LangUtils.GetResString("pctTypeStarted")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_FINISHED, LangUtils.GetResString("pctTypeFinished")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_PAUSED, LangUtils.GetResString("pctTypePaused")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_RESTORED, LangUtils.GetResString("pctTypeRestored")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_RESTARTED, LangUtils.GetResString("pctTypeRestarted")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_MARKED, LangUtils.GetResString("pctTypeMarked")));
			alProcChTypes.Add(new ProcChangeTypeData((int)ProcChangeType.PCT_UNMARKED, LangUtils.GetResString("pctTypeUnmarked")));

			return alProcChTypes;
		}

		internal static string GetProcChangeTypeName(ProcChangeType pctType)
		{
			// Rebuilds the whole list for each lookup, while the other overload searches a list
			// the caller passes in. An unknown type gives an empty string.
			List<ProcChangeTypeData> alProcChTypes = GetProcChangeTypes();
			foreach (ProcChangeTypeData pctd in alProcChTypes)
				if (pctd.PctTypeID == (int)pctType)
					return pctd.PctTypeName;

			return string.Empty;
		}

		internal static string GetProcChangeTypeName(List<ProcChangeTypeData> alTypes, ProcChangeType pctType)
		{
			foreach (ProcChangeTypeData pctd in alTypes)
				if (pctd.PctTypeID == (int)pctType)
					return pctd.PctTypeName;

			return string.Empty;
		}

		internal static ProcChangeType GetProcChangeTypeFromStatus(ProcessStatus psNew, ProcessStatus psOld)
		{
			// A null new status counts as not started.
			if (psNew == null)
				return ProcChangeType.PCT_NOTSTARTED;

			switch ((ProcStatusState)psNew.psState)
			{
			case ProcStatusState.NOT_STARTED: return ProcChangeType.PCT_NOTSTARTED;
			case ProcStatusState.STARTED:
				// A move to STARTED becomes RESTARTED when coming from PAUSED and RESTORED when
				// coming from FINISHED. It stays STARTED otherwise, including when there is no old
				// status.
				if (psOld != null && psOld.psState == (int)ProcStatusState.PAUSED)
					return ProcChangeType.PCT_RESTARTED;
				if (psOld != null && psOld.psState == (int)ProcStatusState.FINISHED)
					return ProcChangeType.PCT_RESTORED;
				return ProcChangeType.PCT_STARTED;
			case ProcStatusState.FINISHED: return ProcChangeType.PCT_FINISHED;
			case ProcStatusState.PAUSED: return ProcChangeType.PCT_PAUSED;

			// Any other state value also maps to not started.
			default: return ProcChangeType.PCT_NOTSTARTED;
			}
		}

	
		internal static ProcessHistory SaveProcChange(Process proc,
			ProcChangeType pctType, int pctSubType, string pctDesc)
		{
			// Saves the change with no external type or ID.
			return SaveProcChange(proc, pctType, pctSubType, pctDesc, null, null);
		}

		internal static ProcessHistory SaveProcChange(Process proc,
			ProcChangeType pctType, int pctSubType, string pctDesc, int? extType, long? extID)
		{
			// A null process saves nothing and returns null.
			if (proc == null)
				return null;
			ProcessHistory processHistory = new ProcessHistory();
			processHistory.phPrID = proc.prID;
			processHistory.phPrParID = (proc.parent != null) ? proc.parent.prID : (long?)null;
			// The root ID falls back to the process's own ID, so a top-level process is recorded
			// as its own root with a null parent ID.
			processHistory.phPrRootID = (proc.root != null) ? proc.root.prID : proc.prID;
			processHistory.phChangeType = (int)pctType;
			processHistory.phChangeSub = pctSubType;
			// Descriptions longer than 100 characters are cut to their first 100; a 130-character
			// text is saved as 100 characters.
			processHistory.phChangeDesc = (pctDesc != null && pctDesc.Length > 100) ? pctDesc.Substring(0, 100) : pctDesc;
			processHistory.phChanged = DateTime.Now;
			processHistory.phChangedBy = Globals.loggedUserID;
			processHistory.phExtType = extType;
			processHistory.phExtID = extID;

			processHistory.phValid = true;
			processHistory.phAdded = DateTime.Now;
			processHistory.phAddedBy = Globals.loggedUserID;

			// Saves the record right away and returns that same object.
			BaseDAO.SaveData(processHistory);
			return processHistory;
		}

		internal static ProcessHistory SaveProcStatusChange(Process process, ProcessStatus statusOld)
		{
			// process.status must already hold the new status, and statusOld the previous one. The
			// subtype is the new status ID, or 0 when there is none.
			ProcChangeType pctType = GetProcChangeTypeFromStatus(process.status, statusOld);
			return SaveProcChange(process, pctType, process.status != null ? (int)process.status.psID : 0,
				process.ToString() + " - " + (process.status != null ? process.status.ToString() : string.Empty));
		}

		internal static ProcessHistory SaveProcMarkedChange(Process process)
		{
			// Whether the change counts as marked or unmarked follows process.IsChecked at call
			// time.
			ProcChangeType pctType = process.IsChecked ? ProcChangeType.PCT_MARKED : ProcChangeType.PCT_UNMARKED;
			string sDesc = process.ToString() + " - " + (process.IsChecked
				? LangUtils.GetResString("pctTypeMarked") : LangUtils.GetResString("pctTypeUnmarked"));

			return SaveProcChange(process, pctType, 0, sDesc);
		}

		/// <summary>
		/// The created, deleted and undeleted helpers differ only in change type and resource key.
		/// </summary>
		internal static ProcessHistory SaveProcCreated(Process process)
		{
			string sDesc = process.ToString() + " - " + LangUtils.GetResString("pctTypeCreated");
			return SaveProcChange(process, ProcChangeType.PCT_CREATED, 0, sDesc);
		}

		internal static ProcessHistory SaveProcDeleted(Process process)
		{
			string sDesc = process.ToString() + " - " + LangUtils.GetResString("pctTypeDeleted");
			return SaveProcChange(process, ProcChangeType.PCT_DELETED, 0, sDesc);
		}

		internal static ProcessHistory SaveProcUndeleted(Process process)
		{
			string sDesc = process.ToString() + " - " + LangUtils.GetResString("pctTypeUndeleted");
			return SaveProcChange(process, ProcChangeType.PCT_UNDELETED, 0, sDesc);
		}
	}


	/// <summary>
	/// Summary description for ProcessUtils.
	/// </summary>
	class ProcessUtils
	{
		internal static bool IsProcess(object oData)
		{
			// True only for a Process with no parent; a child process gives false.
			return (oData != null && oData is Process) && ((Process)oData).parent == null;
		}

		/// <summary>
		/// Follows parent links to the top: a grandchild returns its grandparent, and a root
		/// returns itself.
		/// </summary>
		internal static Process GetProcess(Process process)
		{
			if (process == null)
				return null;
			while (process.parent != null)
				process = process.parent;
			return process;
		}

		internal static bool IsWorkflow(object oData)
		{
			// The same root test as IsProcess, applied to Workflow.
			return (oData != null && oData is Workflow) && ((Workflow)oData).parent == null;
		}

		internal static Workflow GetWorkflow(Workflow workflow)
		{
			if (workflow == null)
				return null;
			while (workflow.parent != null)
				workflow = workflow.parent;
			return workflow;
		}

		internal static string GetEstTimeDesc(float prEstDays)
		{
			StringBuilder sbEstTime = new StringBuilder();

			int iDays = (int)prEstDays;
			// The whole part gives days and the fraction gives rounded hours, so 2.5 becomes 2
			// days and 12 hours. A fraction that rounds to 24 shows as 24 hours: 1.99 gives 1 day
			// and 24 hours.
			int iHours = (int)Math.Round((float)24 * (prEstDays - iDays));

			// A zero part is left out, so 0 gives an empty string. The space goes in only when
			// both parts are shown.
			if (iDays > 0)
				sbEstTime.Append(iDays.ToString() + " " + LangUtils.GetResString("procTipEstLblDays"));
			if (iDays > 0 && iHours > 0)
				sbEstTime.Append(" ");
			if (iHours > 0)
				sbEstTime.Append(iHours.ToString() + " " + LangUtils.GetResString("procTipEstLblHours"));

			return sbEstTime.ToString();
		}
	}
}
