/*
 * Gives every process report one nine-column layout. GetColumns names the columns and GetRow turns
 * a Process into values in the same order, so each subclass supplies only GetData. All these
 * reports take their layout from the processes folder.
 */
using System;
using System.Collections;
using System.Text;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.reports.providers.processes
{
	/// <summary>
	/// Columns and rows shared by the process reports: a process (or step) per row
	/// </summary>
	internal abstract class ProcessReportProvider : ReportProvider
	{
		protected ProcessReportProvider(string sNameKey, string sLayoutName, ReportParams reportParams)
			: base(sNameKey, "processes", sLayoutName, reportParams)
		{
		}

		/// <summary>
		/// The count and order here must match GetRow's array, because DataTable rows take values
		/// by position.
		/// </summary>
		protected override string[] GetColumns()
		{
			return new string[] { "Process", "Category", "Status", "Workers", "Last finished step", "Current or next step",
				"Due date", "Started", "Finished" };
		}

		protected override object[] GetRow(object data)
		{
			Process proc = (Process)data;
			StringBuilder sbWorkers = new StringBuilder();
			// Workers are their contact infos joined by "; ", so two workers give "A; B" and none
			// gives an empty cell.
			foreach (long lWrID in proc.prWrID)
				sbWorkers.Append(sbWorkers.Length > 0 ? "; " : string.Empty).Append(ContactsDAO.GetContactBaseInfo(lWrID));
			// A missing category, status or step gives an empty cell, and the dates are formatted
			// by DateUtils.
			return new object[] { proc.ToString(), proc.category != null ? proc.category.FullName() : string.Empty,
				ToText(proc.status), sbWorkers.ToString(), ToText(proc.prevStep), ToText(proc.curOrNextStep),
				DateUtils.DateToString(proc.prDueDate), DateUtils.DateTimeToString(proc.prStartedOn),
				DateUtils.DateTimeToString(proc.prFinishedOn) };
		}
	}
}
