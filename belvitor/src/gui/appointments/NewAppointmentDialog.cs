/*
 * A modal dialog that wraps an AppointDataPanel to enter a new appointment. The constructor's
 * contact, process, times and subject are held until the panel loads, then passed to populateGrid.
 * OK takes the appointment from the panel's formClosing, and Cancel calls its formCancelling
 * before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.model;
using belvitor.gui.tools;

namespace belvitor.gui.appointments
{
	/// <summary>
	/// Asks the data of a new appointment and saves it (OK).
	/// </summary>
	internal class NewAppointmentDialog : Form
	{
		#region fields
		/// <summary>
		/// Stays null unless OK got an appointment back, which the Appointment property exposes.
		/// </summary>
		private Appointment appoint = null;
		private Contact contact;
		private Process process;
		private DateTime dtStart;
		private DateTime dtEnd;
		private string sSubject;
		#endregion

		internal NewAppointmentDialog(Contact contact, Process process, DateTime dtStart, DateTime dtEnd, string sSubject)
		{
			this.contact = contact;
			this.process = process;
			this.dtStart = dtStart;
			this.dtEnd = dtEnd;
			this.sSubject = sSubject;

			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			// after the panel's own Load handler, which binds its lists
			this.pnlData.Load += new EventHandler(pnlData_Load);
		}

		#region properties
		/// <summary>
		/// The saved appointment, or null if cancelled.
		/// </summary>
		internal Appointment Appointment
		{
			get { return appoint; }
		}
		#endregion

		#region handlers
		private void pnlData_Load(object sender, EventArgs e)
		{
			pnlData.populateGrid(null, contact, process, dtStart, dtEnd, sSubject);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				// A null result leaves the dialog open with no result set, so the user can correct
				// the data.
				appoint = pnlData.formClosing();
				if (appoint == null)
					return;
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			pnlData.formCancelling();
			// Cleared so that a caller reading Appointment after cancelling gets null.
			appoint = null;
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion

		#region designer
		private AppointDataPanel pnlData;
		private Panel pnlButtons;
		private Button btnOk, btnCancel;

		private void InitializeComponent()
		{
			pnlData = new AppointDataPanel();
			pnlButtons = new Panel();
			btnOk = new Button();
			btnCancel = new Button();
			pnlButtons.SuspendLayout();
			SuspendLayout();

			pnlData.Dock = DockStyle.Fill;
			pnlData.Name = "pnlData";
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Size = new Size(560, 38);
			btnOk.Location = new Point(392, 7);
			btnOk.Size = new Size(75, 25);
			btnOk.Text = "OK";
			btnOk.Name = "btnOk";
			btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel.Location = new Point(475, 7);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			btnCancel.Name = "btnCancel";
			btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnCancel.Click += new EventHandler(btnCancel_Click);
			pnlButtons.Controls.AddRange(new Control[] { btnOk, btnCancel });

			CancelButton = btnCancel;
			ClientSize = new Size(560, 345);
			Controls.Add(pnlData);
			Controls.Add(pnlButtons);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LangUtils.GetResString("appointmentsTitle");
			pnlButtons.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
