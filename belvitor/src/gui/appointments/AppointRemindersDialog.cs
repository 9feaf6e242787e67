/*
 * Keeps one shared reminders window that ShowReminders fills from the tracker's due items.
 * Processes go to the upcoming-processes frame, and appointments are listed with their importance
 * icon and their Appointment in the item's Tag. Open shows the appointment; Dismiss reloads it
 * from the database and moves or clears its reminder time before saving; Snooze starts a one-off
 * timer that shows it again if it is still due. Removing the last item closes the window,
 * otherwise the first item is selected.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.main;
using belvitor.gui.tools;

namespace belvitor.gui.appointments
{
	/// <summary>
	/// Due appointment reminders handed over by the tracker: open, dismiss or remind again later
	/// </summary>
	internal class AppointRemindersDialog : Form
	{
		/// <summary>
		/// The single window reused across calls; it is recreated only when it is null or was
		/// disposed after closing.
		/// </summary>
		private static AppointRemindersDialog dlgReminders;

		private ListView lstReminders;
		private ImageList imgListImp;
		private ComboBox cmbSnooze;
		private Button btnOpen;
		private Button btnDismiss;
		private Button btnSnooze;

		internal AppointRemindersDialog()
		{
			InitializeComponent();
			this.Icon = ResUtils.GetApplicationIcon();
			// The snooze choices come from the full reminder list, and SelectedValue is later read
			// as minutes.
			this.cmbSnooze.DataSource = AppointUtils.GetAllRemindersList(false);
			this.cmbSnooze.DisplayMember = "DisplayText";
			this.cmbSnooze.ValueMember = "RemindMinutes";
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			ColumnHeader colSubject = new ColumnHeader();
			ColumnHeader colDue = new ColumnHeader();
			Label lblSnooze = new Label();
			this.lstReminders = new ListView();
			this.imgListImp = new ImageList();
			this.cmbSnooze = new ComboBox();
			this.btnOpen = new Button();
			this.btnDismiss = new Button();
			this.btnSnooze = new Button();

			// importance images by apImportance (IDs from 1: high, normal, low; index 0 the unknown one)
			for (int iID = 0; iID <= 3; iID++)
				this.imgListImp.Images.Add(ImportanceUtils.GetImpImageByID(iID));

			colSubject.Text = "Subject";
			colSubject.Width = 250;
			colDue.Text = "Due in";
			colDue.Width = 150;
			this.lstReminders.Columns.AddRange(new ColumnHeader[] { colSubject, colDue });
			this.lstReminders.View = View.Details;
			this.lstReminders.FullRowSelect = true;
			this.lstReminders.HideSelection = false;
			this.lstReminders.MultiSelect = false;
			this.lstReminders.SmallImageList = this.imgListImp;
			this.lstReminders.Location = new Point(12, 12);
			this.lstReminders.Size = new Size(420, 150);
			this.lstReminders.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstReminders.DoubleClick += new EventHandler(btnOpen_Click);
			this.btnOpen.Text = "Open";
			this.btnOpen.Location = new Point(12, 170);
			this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnOpen.Click += new EventHandler(btnOpen_Click);
			this.btnDismiss.Text = "Dismiss";
			this.btnDismiss.Location = new Point(357, 170);
			this.btnDismiss.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnDismiss.Click += new EventHandler(btnDismiss_Click);
			lblSnooze.Text = "Remind again in:";
			lblSnooze.Location = new Point(12, 206);
			lblSnooze.Size = new Size(100, 20);
			lblSnooze.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.cmbSnooze.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSnooze.Location = new Point(115, 203);
			this.cmbSnooze.Size = new Size(236, 21);
			this.cmbSnooze.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.btnSnooze.Text = "Snooze";
			this.btnSnooze.Location = new Point(357, 202);
			this.btnSnooze.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSnooze.Click += new EventHandler(btnSnooze_Click);

			this.ClientSize = new Size(444, 237);
			this.Controls.AddRange(new Control[] { this.lstReminders, this.btnOpen, this.btnDismiss, lblSnooze,
				this.cmbSnooze, this.btnSnooze });
			this.ShowInTaskbar = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Reminders";
		}
		#endregion

		/// <summary>
		/// Shows the due reminders of the tracker: appointments in the reminders window, due processes in Upcoming processes
		/// </summary>
		internal static void ShowReminders(IList alReminders)
		{
			bool bProcesses = false;
			foreach (object oReminder in alReminders)
			{
				if (oReminder is Process)
				{
					bProcesses = true;
					continue;
				}
				// The window is created only when an appointment needs listing, so a batch of
				// processes alone opens no window.
				if (dlgReminders == null || dlgReminders.IsDisposed)
					dlgReminders = new AppointRemindersDialog();
				dlgReminders.AddReminder((Appointment)oReminder);
			}
			if (bProcesses)
				ObjectFrames.OpenObjectFrame(ObjTypes.UPCOMING_PROCS);
			if (dlgReminders != null && !dlgReminders.IsDisposed && dlgReminders.lstReminders.Items.Count > 0)
			{
				if (!dlgReminders.Visible)
					dlgReminders.Show(Globals.mainForm);
				if (dlgReminders.lstReminders.SelectedItems.Count == 0)
					dlgReminders.lstReminders.Items[0].Selected = true;
				dlgReminders.Activate();
			}
		}

		private void AddReminder(Appointment appoint)
		{
			// Any entry for the same apID is dropped first, so a repeated reminder replaces the
			// old entry rather than duplicating it.
			for (int i = this.lstReminders.Items.Count - 1; i >= 0; i--)
			{
				if (((Appointment)this.lstReminders.Items[i].Tag).apID == appoint.apID)
					this.lstReminders.Items.RemoveAt(i);
			}
			// a series reminds of the occurrence its reminder time belongs to
			DateTime dtStart = appoint.apStartTime;
			// For a series, a reminder time of 9:45 with 15 reminder minutes lists the occurrence
			// starting at 10:00.
			if (appoint.recurrence != null && appoint.apReminderTime != null && appoint.apReminderMinutes != null)
				appoint.apStartTime = appoint.apReminderTime.Value.AddMinutes(appoint.apReminderMinutes.Value);
			ListViewItem lvi = AppointUtils.RemindAppointToListItem(appoint);
			// The start time was swapped only to build the list item, and is put back so the
			// Appointment object keeps its real start time.
			appoint.apStartTime = dtStart;
			this.lstReminders.Items.Add(lvi);
		}

		private Appointment SelectedAppointment
		{
			get { return this.lstReminders.SelectedItems.Count > 0 ? (Appointment)this.lstReminders.SelectedItems[0].Tag : null; }
		}

		/// <summary>
		/// Takes the selected reminder off the list (closes the window when empty)
		/// </summary>
		private void RemoveReminder()
		{
			// Expects a selected item; both callers reach here only after SelectedAppointment was
			// non-null.
			this.lstReminders.SelectedItems[0].Remove();
			if (this.lstReminders.Items.Count == 0)
				this.Close();
			else
				this.lstReminders.Items[0].Selected = true;
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.SelectedAppointment != null)
					ObjectFrames.OpenObjectFrame(ObjTypes.APPOINTMENT, this.SelectedAppointment);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnDismiss_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.SelectedAppointment == null)
					return;
				// the appointment as it is now: one deleted since only leaves the list
				Appointment appoint = (Appointment)BaseDAO.GetDataByID(typeof(Appointment), this.SelectedAppointment.apID);
				if (appoint == null || !appoint.apValid)
				{
					RemoveReminder();
					return;
				}
				// a recurring appointment reminds of its next occurrence, a single one not again
				if (appoint.recurrence != null && appoint.recurrence.arValid)
					AppointUtils.SetAppointReminderTime(appoint);
				else
					appoint.apReminderTime = null;
				// Saved before the item leaves the list, so a failed save keeps the reminder shown
				// and reports the error.
				BaseDAO.SaveData(appoint);
				RemoveReminder();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnSnooze_Click(object sender, EventArgs e)
		{
			try
			{
				Appointment appoint = this.SelectedAppointment;
				if (appoint == null || this.cmbSnooze.SelectedValue == null)
					return;
				// shown again after the chosen time (or by the tracker after the next start)
				Timer tmrSnooze = new Timer();
				// Minutes to milliseconds: a choice of 10 gives 600000.
				tmrSnooze.Interval = (int)this.cmbSnooze.SelectedValue * 60000;
				tmrSnooze.Tick += delegate
				{
					// Disposed on the first tick, so each snooze fires once.
					tmrSnooze.Dispose();
					try
					{
						Appointment apNow = (Appointment)BaseDAO.GetDataByID(typeof(Appointment), appoint.apID);
						// Reloaded at tick time and shown only if it still exists, is valid and
						// IsToRemindAppointment holds.
						if (apNow != null && apNow.apValid && AppointUtils.IsToRemindAppointment(apNow))
							ShowReminders(new ArrayList(new object[] { apNow }));
					}
					catch (Exception ex)
					{
						// Errors are logged rather than shown, since no user action started this
						// tick.
						Globals.LogError(ex);
					}
				};
				tmrSnooze.Start();
				RemoveReminder();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
	}
}
