// Stand-in for SAP Crystal Reports for .NET, the report engine that renders BelviTor's .rpt layouts
// (CrystalDecisions.CrystalReports.Engine.ReportDocument and CrystalDecisions.Windows.Forms.CrystalReportViewer):
// the engine is not rebuilt. ReportDocument loads the layout file by name only and keeps the rows it is given;
// the viewer shows those rows as a plain table (no layout, no printing). Only the members the reports window calls.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument
	{
		public string FileName { get; private set; }
		internal DataTable Data { get; private set; }

		public void Load(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Load report failed.", filename);
			FileName = filename;
		}

		public void SetDataSource(DataTable dataTable) { Data = dataTable; }

		public void Close()
		{
			Data = null;
			FileName = null;
		}
	}
}

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private readonly DataGridView grid = new DataGridView();
		private object reportSource;

		public CrystalReportViewer()
		{
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersVisible = false;
			grid.DataBindingComplete += delegate { grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells); };
			Controls.Add(grid);
		}

		/// <summary>The report (a loaded ReportDocument) whose rows are shown.</summary>
		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				CrystalDecisions.CrystalReports.Engine.ReportDocument report = value as CrystalDecisions.CrystalReports.Engine.ReportDocument;
				grid.DataSource = report != null ? report.Data : null;
			}
		}
	}
}
