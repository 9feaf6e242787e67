using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.gui.db.dao;

namespace belvitor.gui.reports.providers.processes
{
	/// <summary>
	/// Report "Processes by workers": the processes of the chosen statuses and workers (all when none is chosen),
	/// added or modified within the dates
	/// </summary>
	internal class ProcByWorkersProvider : ProcessReportProvider
	{
		internal ProcByWorkersProvider()
			: base("reportProcByWorkersName", "Processes by workers", ReportParams.STATUSES | ReportParams.WORKERS | ReportParams.DATES)
		{
		}

		protected override ArrayList GetData()
		{
			// The chosen statuses and workers are passed through unchanged. The dates filter on
			// the "pr" fields.
			return ReportsDAO.GetProcessesData(alStatusesID, alWorkersID, SearchDAO.GetObjectFilters("pr", dtFrom, dtTo));
		}
	}
}
