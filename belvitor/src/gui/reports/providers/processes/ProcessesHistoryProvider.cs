using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.gui.db.dao;

namespace belvitor.gui.reports.providers.processes
{
	/// <summary>
	/// Report "Processes history": the steps of the chosen process of the chosen statuses and workers,
	/// added or modified within the dates, by step number
	/// </summary>
	internal class ProcessesHistoryProvider : ProcessReportProvider
	{
		internal ProcessesHistoryProvider()
			: base("reportProcessesHistoryName", "Processes history",
				ReportParams.PROCESS | ReportParams.STATUSES | ReportParams.WORKERS | ReportParams.DATES)
		{
		}

		protected override ArrayList GetData()
		{
			// With no process chosen, process ID 0 is passed to GetProcessStepsData.
			return ReportsDAO.GetProcessStepsData(process != null ? process.prID : 0, alStatusesID, alWorkersID,
				SearchDAO.GetObjectFilters("pr", dtFrom, dtTo));
		}
	}
}
