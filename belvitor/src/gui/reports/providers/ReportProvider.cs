using System;
using System.Collections;
using System.Data;

using belvitor.gui.tools;

namespace belvitor.gui.reports.providers
{
	/// <summary>
	/// Parameters a report takes (the reports window shows these)
	/// </summary>
	[Flags]
	internal enum ReportParams
	{
		/// <summary>
		/// These are bit flags, so a report may take several parameters at once.
		/// </summary>
		NONE = 0,
		STATUSES = 1,
		WORKERS = 2,
		CATEGORIES = 4,
		PROCESS = 8,
		DATES = 16
	}

	/// <summary>
	/// Data side of one report: its name, the parameters it takes, its layout (.rpt resource under
	/// belvitor.gui.reports.&lt;subdir&gt;) and its rows, read from the DAO calls of the report.
	/// </summary>
	internal abstract class ReportProvider
	{
		#region parameters (set by the reports window)
		/// <summary>
		/// After SetParameters these lists are never null. They are empty when nothing is checked
		/// or the report does not take the parameter.
		/// </summary>
		internal ArrayList alStatusesID = new ArrayList();
		internal ArrayList alWorkersID = new ArrayList();
		internal ArrayList alCategories = new ArrayList();
		internal belvitor.db.model.Process process = null;
		internal DateTime? dtFrom = null;
		internal DateTime? dtTo = null;
		#endregion

		private string sNameKey;
		private string sReportSubdir;
		private string sLayoutName;
		private ReportParams reportParams;

		protected ReportProvider(string sNameKey, string sReportSubdir, string sLayoutName, ReportParams reportParams)
		{
			this.sNameKey = sNameKey;
			this.sReportSubdir = sReportSubdir;
			this.sLayoutName = sLayoutName;
			this.reportParams = reportParams;
		}

		internal bool TakesParam(ReportParams param)
		{
			// True when any bit of param is set. NONE always gives false.
			return (reportParams & param) != 0;
		}

		/// <summary>
		/// Items of the categories parameter, null when the report takes none
		/// </summary>
		internal virtual ArrayList GetCategories()
		{
			return null;
		}

		protected abstract string[] GetColumns();

		protected abstract ArrayList GetData();

		protected abstract object[] GetRow(object data);

		/// <summary>
		/// The report's rows as the report engine takes them
		/// </summary>
		internal DataTable GetTable()
		{
			// The table is named after the layout. Its columns are untyped, and each row from
			// GetRow must give its values in GetColumns order.
			DataTable table = new DataTable(sLayoutName);
			foreach (string sColumn in GetColumns())
				table.Columns.Add(sColumn);
			foreach (object data in GetData())
				table.Rows.Add(GetRow(data));
			return table;
		}

		/// <summary>
		/// Copies the report's layout from the resources to a file, returns its name
		/// </summary>
		internal string GetLayoutFile()
		{
			Hashtable htReports = ReportUtils.GetAvailableReports(sReportSubdir, false);
			// The layout name is the key into the available reports of the subdirectory. The
			// caller owns the copied file and deletes it.
			return ReportUtils.CopyResReportToFile((string)htReports[sLayoutName]);
		}

		protected static string ToText(object o)
		{
			return o != null ? o.ToString() : string.Empty;
		}

		public override string ToString()
		{
			return LangUtils.GetResString(sNameKey);
		}
	}
}
