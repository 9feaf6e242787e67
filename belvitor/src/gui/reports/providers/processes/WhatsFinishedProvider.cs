using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.db.dao;

namespace belvitor.gui.reports.providers.processes
{
	/// <summary>
	/// Report "What is finished": the finished processes of the chosen workers, added or modified within the dates;
	/// with a process chosen, its finished steps and the upcoming ones
	/// </summary>
	internal class WhatsFinishedProvider : ProcessReportProvider
	{
		internal WhatsFinishedProvider()
			: base("reportWhatsFinishedName", "What is finished", ReportParams.PROCESS | ReportParams.WORKERS | ReportParams.DATES)
		{
		}

		protected override ArrayList GetData()
		{
			// With a process chosen, its steps take the place of the finished-process list; the
			// two are never combined.
			if (process != null)
				return ReportsDAO.GetFinishedAndUpcomingStepsData(process.prID, alWorkersID, SearchDAO.GetObjectFilters("pr", dtFrom, dtTo));
			ArrayList alData = ReportsDAO.GetFinishedProcessesData(alWorkersID, SearchDAO.GetObjectFilters("pr", dtFrom, dtTo));
			// a process listed for its finished step is the step's root, whose workers are not loaded
			foreach (Process proc in alData)
			{
				// Processes that arrive with their workers already loaded are left as they are.
				if (proc.prWrID.Count > 0)
					continue;
				proc.prWrID = ProcessesDAO.GetValidProcessWorkers(proc.prID);
				// only the chosen workers, as ProcessesDAO.FilterListByWorkers leaves them
				for (int i = proc.prWrID.Count - 1; i >= 0; --i)
				{
					if (alWorkersID.Count > 0 && !alWorkersID.Contains(proc.prWrID[i]))
						proc.prWrID.RemoveAt(i);
				}
			}
			return alData;
		}
	}
}
