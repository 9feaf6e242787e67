/*
 * Supplies the rows of the "Processes by category" report. For each checked category, or every
 * category when none is checked, its processes are sorted and given their last finished step and
 * current or next step for the shared process columns.
 */
using System;
using System.Collections;

using belvitor.db.dao;
using belvitor.db.model;

namespace belvitor.gui.reports.providers.processes
{
	/// <summary>
	/// Report "Processes by category": the processes of each chosen category (of every category when none is chosen)
	/// </summary>
	internal class ProcByCatProvider : ProcessReportProvider
	{
		internal ProcByCatProvider()
			: base("reportProcByCatName", "Processes by category", ReportParams.CATEGORIES)
		{
		}

		internal override ArrayList GetCategories()
		{
			return BaseDAO.GetDataList(belvitor.db.sql.DmsDataSQL.sqlGetAllCategories, null, (Hashtable)null);
		}

		protected override ArrayList GetData()
		{
			ArrayList alData = new ArrayList();
			// With none checked, GetCategories runs its query again instead of reusing the list's
			// items.
			foreach (Category cat in (alCategories.Count > 0 ? alCategories : GetCategories()))
			{
				ArrayList alProcs = ProcessesDAO.FilterProcesses(DataHelperDAO.GetCategoryProcesses(cat.catID, true, false), null);
				alProcs.Sort();
				foreach (Process proc in alProcs)
				{
					// prevStep is found first because GetCurrentOrNextStep takes it, and
					// ProcessReportProvider.GetRow shows both.
					proc.prevStep = ProcessesDAO.GetLastFinishedStep(proc);
					proc.curOrNextStep = ProcessesDAO.GetCurrentOrNextStep(proc, proc.prevStep);
				}
				// Sorting happens within each category, so rows stay grouped in category order.
				alData.AddRange(alProcs);
			}
			return alData;
		}
	}
}
