/*
 * Shows, in a list window, the unfinished processes of the logged user that fall due up to the end
 * of the day a chosen number of days ahead. FillList reads the user from the cache and asks
 * ProcessesDAO for the processes up to that cutoff. It then rebuilds the list, keeping each
 * process in its item's Tag. The Processes property and the double-click handler both read those
 * tags back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.processes
{
	/// <summary>
	/// Unfinished processes of the logged user (worker or creator) due within some days.
	/// </summary>
	class UpcomingProcessesFrame : SingleChildFrame
	{
		protected override void FillFrame()
		{
			FillList();
		}

		internal UpcomingProcessesFrame() : base(ObjTypes.UPCOMING_PROCS, true)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Lists the due processes (sorted) of the logged user.
		/// </summary>
		internal void FillList()
		{
			User user = CacheDAO.GetUserByID(Globals.loggedUserID);
			// The cutoff is the last second of the day numDays ahead: with 7 on a Monday, Today
			// plus 8 days is the Tuesday after next at 00:00, and less one second gives next
			// Monday 23:59:59. With 0 it is the end of today.
			ArrayList alProcs = ProcessesDAO.GetActiveDueProcessesForUser(user, DateTime.Today.AddDays((int)numDays.Value + 1).AddSeconds(-1));
			lstProcesses.BeginUpdate();
			lstProcesses.Items.Clear();
			foreach (Process proc in alProcs)
			{
				// A process without a due date gets an empty first column.
				ListViewItem lvi = new ListViewItem(proc.prDueDate.HasValue ? proc.prDueDate.Value.ToShortDateString() : string.Empty);
				lvi.SubItems.Add(proc.FullName());
				lvi.SubItems.Add(proc.status != null ? proc.status.ToString() : string.Empty);
				lvi.SubItems.Add(ImportanceUtils.GetImpTextByID(proc.prImportance));
				lvi.ToolTipText = proc.GetTooltipText();
				// A due date earlier than the present moment, an overdue process, is shown in red.
				if (proc.prDueDate.HasValue && proc.prDueDate.Value < DateTime.Now)
					lvi.ForeColor = Color.Red;
				// The item keeps the process itself, so Processes and the double-click can read it
				// back.
				lvi.Tag = proc;
				lstProcesses.Items.Add(lvi);
			}
			lstProcesses.EndUpdate();
			// The title carries the count of processes listed.
			Text = LangUtils.GetResString("stupUpcomingProcs") + " (" + alProcs.Count + ")";
		}

		/// <summary>
		/// The processes listed.
		/// </summary>
		internal ArrayList Processes
		{
			// Built from the list items, so it gives the processes of the last FillList in their
			// listed order.
			get
			{
				ArrayList al = new ArrayList();
				foreach (ListViewItem lvi in lstProcesses.Items)
					al.Add(lvi.Tag);
				return al;
			}
		}

		private void lstProcesses_DoubleClick(object sender, EventArgs e)
		{
			if (lstProcesses.SelectedItems.Count == 0)
				return;
			try
			{
				// An error while opening is shown rather than thrown out of the event handler.
				ObjectFrames.OpenObjectFrame(lstProcesses.SelectedItems[0].Tag);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		#region designer
		private ListView lstProcesses;
		private Panel pnlTop;
		private Label lblDays;
		private NumericUpDown numDays;
		private Button btnRefresh;

		/// <summary>
		/// numDays runs from 0 to 365 and starts at 7. The Refresh button calls the frame's
		/// RefreshForm rather than FillList directly.
		/// </summary>
		private void InitializeComponent()
		{
			lstProcesses = new ListView();
			pnlTop = new Panel();
			lblDays = new Label();
			numDays = new NumericUpDown();
			btnRefresh = new Button();
			SuspendLayout();
			pnlTop.Dock = DockStyle.Top;
			pnlTop.Height = 36;
			lblDays.Location = new Point(8, 10);
			lblDays.Size = new Size(120, 20);
			lblDays.Text = "Due within days:";
			numDays.Location = new Point(130, 8);
			numDays.Size = new Size(60, 20);
			numDays.Maximum = 365;
			numDays.Value = 7;
			btnRefresh.Location = new Point(200, 6);
			btnRefresh.Size = new Size(75, 23);
			btnRefresh.Text = "Refresh";
			btnRefresh.Click += delegate { RefreshForm(); };
			pnlTop.Controls.AddRange(new Control[] { lblDays, numDays, btnRefresh });
			lstProcesses.Dock = DockStyle.Fill;
			lstProcesses.View = View.Details;
			lstProcesses.FullRowSelect = true;
			lstProcesses.ShowItemToolTips = true;
			lstProcesses.Columns.Add("Due date", 90);
			lstProcesses.Columns.Add("Process", 300);
			lstProcesses.Columns.Add("Status", 100);
			lstProcesses.Columns.Add("Importance", 80);
			lstProcesses.DoubleClick += new EventHandler(lstProcesses_DoubleClick);
			ClientSize = new Size(600, 400);
			Controls.Add(lstProcesses);
			Controls.Add(pnlTop);
			Text = LangUtils.GetResString("stupUpcomingProcs");
			ResumeLayout(false);
		}
		#endregion
	}
}
