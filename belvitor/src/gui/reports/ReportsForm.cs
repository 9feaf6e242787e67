/*
 * Lets the user pick one of a fixed set of report providers, set the parameters that provider
 * takes, and view the result. populateData fills the choice lists once, and picking a report
 * enables only the controls its provider takes and reloads its categories. Run copies the control
 * values into the provider and builds its DataTable. It then loads the provider's layout file into
 * a ReportDocument and shows it in a modal window. The provider objects live in the list and are
 * reused, so each run overwrites their parameters.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.db.dao;
using belvitor.gui.reports.providers;
using belvitor.gui.reports.providers.contacts;
using belvitor.gui.reports.providers.documents;
using belvitor.gui.reports.providers.processes;
using belvitor.gui.tools;

namespace belvitor.gui.reports
{
	/// <summary>
	/// Reports window: lists the reports, takes the parameters of the chosen one and runs it
	/// (its provider's rows, in its layout, shown by the report engine).
	/// </summary>
	internal class ReportsForm : Form
	{
		#region fields
		private Label lblReports;
		private ListBox lstReports;
		private Label lblStatuses;
		private CheckedListBox lstStatuses;
		private Label lblWorkers;
		private CheckedListBox lstWorkers;
		private Label lblCategories;
		private CheckedListBox lstCategories;
		private Label lblProcess;
		private ComboBox cmbProcess;
		private Label lblFrom;
		private DateTimePicker dtFrom;
		private Label lblTo;
		private DateTimePicker dtTo;
		private Button btnRun;
		private Button btnClose;
		#endregion

		internal ReportsForm()
		{
			InitializeComponent();
			populateData();
		}

		#region data
		private void populateData()
		{
			// The providers themselves are the list items; their ToString gives the localized
			// report name shown.
			lstReports.Items.AddRange(new object[] { new AllContactsProvider(), new ContactsByCategoryProvider(),
				new MarkedDocsProvider(), new ProcByCatProvider(), new ProcByWorkersProvider(),
				new ProcessesHistoryProvider(), new WhatsFinishedProvider() });
			// Statuses of these four states are listed, in this order.
			foreach (ProcStatusState state in new ProcStatusState[] { ProcStatusState.NOT_STARTED,
				ProcStatusState.STARTED, ProcStatusState.FINISHED, ProcStatusState.PAUSED })
				lstStatuses.Items.AddRange(CacheDAO.GetProcStatusesList(state).ToArray());
			// Only users tied to a contact are offered, since SetParameters sends usCoID as the
			// worker ID.
			foreach (User user in MessagesDAO.GetChatUsers())
				if (user.usCoID != null)
					lstWorkers.Items.Add(user);
			// The process choice is filled by the same query the workers report uses, with no
			// statuses, workers or date filters.
			cmbProcess.Items.AddRange(ReportsDAO.GetProcessesData(new ArrayList(), new ArrayList(), null).ToArray());
			// Selecting the first report raises SelectedIndexChanged, which sets the enabled
			// controls, so it must come after the lists are filled.
			lstReports.SelectedIndex = 0;
		}

		private void lstReports_SelectedIndexChanged(object sender, EventArgs e)
		{
			ReportProvider provider = lstReports.SelectedItem as ReportProvider;
			if (provider == null)
				return;
			lstStatuses.Enabled = provider.TakesParam(ReportParams.STATUSES);
			lstWorkers.Enabled = provider.TakesParam(ReportParams.WORKERS);
			cmbProcess.Enabled = provider.TakesParam(ReportParams.PROCESS);
			dtFrom.Enabled = dtTo.Enabled = provider.TakesParam(ReportParams.DATES);
			// Categories are reloaded on every report change, so checks made for another report
			// are lost. A null from GetCategories leaves the list empty.
			lstCategories.Items.Clear();
			ArrayList alCategories = provider.GetCategories();
			if (alCategories != null)
				lstCategories.Items.AddRange(alCategories.ToArray());
			lstCategories.Enabled = provider.TakesParam(ReportParams.CATEGORIES);
		}

		private void SetParameters(ReportProvider provider)
		{
			// Each list is replaced on every run and filled only for parameters the report takes,
			// so checks left in disabled controls never reach the provider.
			provider.alStatusesID = new ArrayList();
			if (provider.TakesParam(ReportParams.STATUSES))
				foreach (ProcessStatus ps in lstStatuses.CheckedItems)
					provider.alStatusesID.Add(ps.psID);
			provider.alWorkersID = new ArrayList();
			if (provider.TakesParam(ReportParams.WORKERS))
				foreach (User user in lstWorkers.CheckedItems)
					provider.alWorkersID.Add((long)user.usCoID);
			provider.alCategories = new ArrayList();
			if (provider.TakesParam(ReportParams.CATEGORIES))
				provider.alCategories.AddRange(lstCategories.CheckedItems);
			provider.process = provider.TakesParam(ReportParams.PROCESS) ? cmbProcess.SelectedItem as Process : null;
			bool bDates = provider.TakesParam(ReportParams.DATES);
			// An unchecked date picker means no bound, and .Date drops the time of day.
			provider.dtFrom = bDates && dtFrom.Checked ? (DateTime?)dtFrom.Value.Date : null;
			provider.dtTo = bDates && dtTo.Checked ? (DateTime?)dtTo.Value.Date : null;
		}

		/// <summary>
		/// Runs the report with the parameters given: its rows and layout to the report engine, in a window of its own
		/// </summary>
		internal Form CreateReportWindow(ReportProvider provider)
		{
			// Parameters must be set before GetTable, because the providers' GetData reads them.
			SetParameters(provider);
			DataTable table = provider.GetTable();
			// The layout is copied out of the resources to a file, since ReportDocument.Load takes
			// a file name.
			string sRptFile = provider.GetLayoutFile();
			ReportDocument report = new ReportDocument();
			report.Load(sRptFile);
			report.SetDataSource(table);
			CrystalReportViewer viewer = new CrystalReportViewer();
			viewer.Dock = DockStyle.Fill;
			viewer.ReportSource = report;
			Form frmReport = new Form();
			frmReport.Text = provider.ToString();
			frmReport.Size = new Size(800, 500);
			frmReport.StartPosition = FormStartPosition.CenterParent;
			frmReport.Controls.Add(viewer);
			// Closing the report and deleting the copied layout happen only when the window is
			// disposed, so callers must dispose it, as btnRun_Click does.
			frmReport.Disposed += delegate
			{
				report.Close();
				File.Delete(sRptFile);
			};
			return frmReport;
		}

		private void btnRun_Click(object sender, EventArgs e)
		{
			try
			{
				ReportProvider provider = lstReports.SelectedItem as ReportProvider;
				if (provider == null)
					return;
				// The using block disposes the window once the modal dialog returns, which runs
				// the cleanup above.
				using (Form frmReport = CreateReportWindow(provider))
					frmReport.ShowDialog(this);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Enter runs the chosen report and Esc presses btnClose. The date pickers start unchecked,
		/// so no date bound applies until one is ticked.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblReports = new Label();
			this.lstReports = new ListBox();
			this.lblStatuses = new Label();
			this.lstStatuses = new CheckedListBox();
			this.lblWorkers = new Label();
			this.lstWorkers = new CheckedListBox();
			this.lblCategories = new Label();
			this.lstCategories = new CheckedListBox();
			this.lblProcess = new Label();
			this.cmbProcess = new ComboBox();
			this.lblFrom = new Label();
			this.dtFrom = new DateTimePicker();
			this.lblTo = new Label();
			this.dtTo = new DateTimePicker();
			this.btnRun = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();

			this.lblReports.Text = "Reports:";
			this.lblReports.SetBounds(8, 8, 200, 16);
			this.lstReports.Name = "lstReports";
			this.lstReports.SetBounds(8, 26, 200, 316);
			this.lstReports.SelectedIndexChanged += new EventHandler(this.lstReports_SelectedIndexChanged);

			this.lblStatuses.Text = "Statuses:";
			this.lblStatuses.SetBounds(220, 8, 200, 16);
			this.lstStatuses.Name = "lstStatuses";
			this.lstStatuses.CheckOnClick = true;
			this.lstStatuses.SetBounds(220, 26, 200, 94);
			this.lblWorkers.Text = "Workers:";
			this.lblWorkers.SetBounds(430, 8, 200, 16);
			this.lstWorkers.Name = "lstWorkers";
			this.lstWorkers.CheckOnClick = true;
			this.lstWorkers.SetBounds(430, 26, 200, 94);

			this.lblCategories.Text = "Categories:";
			this.lblCategories.SetBounds(220, 128, 410, 16);
			this.lstCategories.Name = "lstCategories";
			this.lstCategories.CheckOnClick = true;
			this.lstCategories.SetBounds(220, 146, 410, 94);

			this.lblProcess.Text = "Process:";
			this.lblProcess.SetBounds(220, 248, 410, 16);
			this.cmbProcess.Name = "cmbProcess";
			this.cmbProcess.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbProcess.SetBounds(220, 266, 410, 21);

			this.lblFrom.Text = "From:";
			this.lblFrom.SetBounds(220, 296, 200, 16);
			this.dtFrom.Name = "dtFrom";
			this.dtFrom.Format = DateTimePickerFormat.Short;
			this.dtFrom.ShowCheckBox = true;
			this.dtFrom.Checked = false;
			this.dtFrom.SetBounds(220, 314, 200, 21);
			this.lblTo.Text = "To:";
			this.lblTo.SetBounds(430, 296, 200, 16);
			this.dtTo.Name = "dtTo";
			this.dtTo.Format = DateTimePickerFormat.Short;
			this.dtTo.ShowCheckBox = true;
			this.dtTo.Checked = false;
			this.dtTo.SetBounds(430, 314, 200, 21);

			this.btnRun.Name = "btnRun";
			this.btnRun.Text = "Run";
			this.btnRun.SetBounds(474, 352, 75, 23);
			this.btnRun.Click += new EventHandler(this.btnRun_Click);
			this.btnClose.Text = "Close";
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.SetBounds(555, 352, 75, 23);

			this.AcceptButton = this.btnRun;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(640, 385);
			this.Controls.AddRange(new Control[] { this.lblReports, this.lstReports, this.lblStatuses, this.lstStatuses,
				this.lblWorkers, this.lstWorkers, this.lblCategories, this.lstCategories, this.lblProcess, this.cmbProcess,
				this.lblFrom, this.dtFrom, this.lblTo, this.dtTo, this.btnRun, this.btnClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Reports";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
